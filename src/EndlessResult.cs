/*
 * Shows the player's avatar name and last rank when it starts. SetRank overwrites the rank label
 * later, and Awake stores the component as the static Instance.
 */
using UnityEngine;

public class EndlessResult : MonoBehaviour{
	private static EndlessResult _instance;
	[SerializeField] UILabel name;
	[SerializeField] UILabel rank;
	
	public static EndlessResult Instance {
		get {
			if (_instance == null) {
				_instance = new EndlessResult();
			}
			return _instance;
		}
	}

	void Awake () {
		_instance = this;
	}

	void Start () {
		name.text = UserInfo.AvatarName;
		rank.text = RankChangeSystem.Instance.LastRank.ToString();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void SetRank(int v_rank) {
		// Skips the update when the rank label is not assigned.
		if(rank)
			rank.text = v_rank.ToString();
	}
}
