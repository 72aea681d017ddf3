/*
 * Keeps the music and effect toggles in step with GameSetting's flags. Each handler flips its
 * setting only when the toggle disagrees with it, then reads both flags back.
 */
using UnityEngine;

public class BelteLor_MusicDlg : MonoBehaviour {

	[SerializeField] private UIToggle music;
	[SerializeField] private UIToggle eff;
	bool first = true;
	bool _isStart = false;
	// Use this for initialization
	void Start () {
		_isStart = true;
		Refresh();
	}

	/// <summary>
	/// On the first enable this runs before Start, so _isStart holds the refresh back until Start
	/// has done it. Later re-enables refresh the toggles.
	/// </summary>
	void OnEnable(){
		if(_isStart)
			Refresh();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void Refresh(){
		music.value = GameSetting.Instance.isBackOn;
		eff.value = GameSetting.Instance.isEffOn;
		first = false;
	}

	public void handOnMusic(){
		// The equality check makes the call a no-op when the toggle already matches the setting,
		// as it does right after Refresh writes the value back.
		if(music.value == GameSetting.Instance.isBackOn)
			return;
		GameSetting.Instance.ToggleBackSound();
		Refresh();
	}

	public void handOnEff(){
		if(eff.value == GameSetting.Instance.isEffOn)
			return;
		GameSetting.Instance.ToggleEffSound();
		Refresh();
	}
}
