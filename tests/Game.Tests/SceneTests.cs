/*
 * Builds scene objects the way a level holds them and checks the boss entrance, the accelerator,
 * boss gold, the cave light, the time-of-day cycle, the fireworks flight, dropped candies and the
 * gold-brick timer. Kit.Make fills a component's fields by name on an inactive object and then
 * activates it, so Awake and OnEnable see those values. Kit.Stage wires a role, road clips, skies,
 * a camera and sounds, then starts stage 1. Tests push time with EngineHost.Step and Run and
 * trigger behaviour with SendMessage, such as Kit.Touch's OnTriggerEnter with a contact on a
 * chosen layer.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Scene objects as a level holds them (scene and ambient tests).
static class Kit
{
    // On a new or given object; fields are set before Awake/OnEnable, as a scene's are.
    public static T Make<T>(object at, params object[] fields) where T : Component
    {
        // at is either an existing GameObject or the name for a new one; any other type throws at
        // the string cast.
        GameObject go = at as GameObject ?? new GameObject((string)at);
        // Deactivating before AddComponent defers Awake and OnEnable until the SetActive(true)
        // below, after the fields are written.
        go.SetActive(false);
        T c = go.AddComponent<T>();
        // fields alternates name and value, e.g. "AttackTime", 5f; an odd-length array throws at
        // fields[i + 1].
        for (int i = 0; i < fields.Length; i += 2)
            Prefabs.SetField(c, (string)fields[i], fields[i + 1]);
        go.SetActive(true);
        return c;
    }

    public static Animation Clips(GameObject go, float length, WrapMode mode, params string[] names)
    {
        // Reuses an existing Animation so repeated calls add to one component; each clip is keyed
        // by its own name.
        Animation anim = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
        foreach (string n in names) anim.AddClip(new AnimationClip { name = n, length = length, wrapMode = mode }, n);
        return anim;
    }

    public static void Touch(Component target, int layer = Layer.DRIVER)
    {
        // The contact is a fresh object whose BoxCollider is passed as the collider; layer
        // defaults to DRIVER, and tests pass 0 to show other layers are ignored.
        target.SendMessage("OnTriggerEnter", new GameObject("Contact") { layer = layer }.AddComponent<BoxCollider>());
    }

    public static List<GameTime.GameTimeLightmap> Maps(int n)
    {
        // Each of the n maps holds two textures sized by its index (i by 1, i by 2), so lightmap
        // asserts can tell entries apart by reference.
        return Enumerable.Range(0, n).Select(i => new GameTime.GameTimeLightmap { datas = new List<Texture2D> { new Texture2D(i, 1), new Texture2D(i, 2) } }).ToList();
    }

    // A started stage: role, four road clips at y 2, skies, camera clip, sounds.
    public static SimDriving Stage()
    {
        var role = new GameObject("Role").AddComponent<SimDriving>();
        var gen = new GameObject("SceneGen").AddComponent<SceneGen>();
        for (int i = 0; i < 4; i++)
            gen.roadClips.Add(new RoadClip { exteriorObj = new GameObject("Road") { transform = { position = Vector3.up * 2 } } });
        var env = new GameObject("Environment").AddComponent<EnvironmentSetting>();
        // Five skies, index 0 to 4; the time tests check which one is active.
        env.skies = Enumerable.Range(0, 5).Select(i => new GameObject("Sky")).ToArray();
        env.bossSky = new GameObject("BossSky");
        var cam = new GameObject("Camera");
        cam.AddComponent<CameraFollowCar>();
        Clips(cam, 2, WrapMode.Once, "BossFristShow");
        cam.AddComponent<CameraAnim>();
        // The named 60 s clip lets the entrance test recognise the boss background music.
        EngineHost.RegisterPrefab("Sound/Boss", new AudioClip { name = "Boss", length = 60 });
        EngineHost.RegisterPrefab("Sound/LiPao", new AudioClip { length = 1 });
        StageManager.Instance.StartStage(1);
        // One Step lets the started stage's components run their first update before the role is
        // returned.
        EngineHost.Step();
        return role;
    }
}

public class SceneTests
{
    static BossFristCheckMgr BossCheck(out GameObject dengdeng, out GameObject show)
    {
        dengdeng = new GameObject();
        show = new GameObject();
        // Name/value pairs give the manager the object hidden during the entrance, the show object
        // and an effect clip.
        var mgr = Kit.Make<BossFristCheckMgr>("BossCheck", "dengdeng", dengdeng, "BOSSStartShow", show, "ac_boss", new AudioClip { length = 1 });
        EngineHost.Step();
        return mgr;
    }

    // The entrance takes over; restored after 5.2 s or on disable; sky switched once.
    [Fact]
    public void BossEntrance()
    {
        TestGame.Boot();
        SimDriving role = Kit.Stage();
        BossFristCheckMgr mgr = BossCheck(out GameObject dengdeng, out GameObject show);
        GameObject bossSky = EnvironmentSetting.Instance.bossSky;

        BossFristCheckMgr.Instance.ShowBossAnim();
        float z = role.PosZ;
        // During the entrance the role's z holds, the first three road exteriors drop to y 0, the
        // boss sky shows, and the camera waits while the boss music and effect play.
        EngineHost.Step();
        Assert.Equal(z, role.PosZ);
        Assert.Equal((false, true, true), (dengdeng.activeSelf, show.activeSelf, bossSky.activeSelf));
        Assert.Equal((CameraFollowCar.Mode.Waiting, "Boss"), (CameraFollowCar.Instance.mode, SoundMgr.Instance.bgSource.clip.name));
        Assert.True(CameraAnim.Instance.animation.IsPlaying("BossFristShow") && SoundMgr.Instance.effSource.isPlaying);
        Assert.Equal(new[] { 0f, 0f, 0f, 2f }, SceneGen.Instance.GetRoadClips().ConvertAll(r => r.exteriorObj.transform.position.y));
        // The takeover lasts 5.2 s: still showing at 5.1 s, restored by 5.3 s with the role moving
        // again.
        EngineHost.Run(5.1f);
        Assert.True(show.activeSelf);
        EngineHost.Run(0.2f);
        Assert.Equal((true, false, false, CameraFollowCar.Mode.NormalFollow), (dengdeng.activeSelf, show.activeSelf, bossSky.activeSelf, CameraFollowCar.Instance.mode));
        Assert.True(role.PosZ > z);

        // A second call shows the entrance again but leaves the boss sky off; disabling the
        // manager restores the objects at once and lets the role move on the next Step.
        mgr.ShowBossAnim();
        EngineHost.Step();
        Assert.Equal((true, false), (show.activeSelf, bossSky.activeSelf));
        z = role.PosZ;
        mgr.gameObject.SetActive(false);
        Assert.Equal((true, false), (dengdeng.activeSelf, show.activeSelf));
        EngineHost.Step();
        Assert.True(role.PosZ > z);
    }

    // The driver arms boss and role; a coin gives 10 gold once, a lost one goes after 10 s.
    [Fact]
    public void AcceleratorAndBossGold()
    {
        TestGame.Boot();
        SimDriving role = Kit.Stage();
        var acc = Kit.Make<Accelerator_boss>("Accelerator", "AttackTime", 5f);
        // Layer 0 is ignored; only a DRIVER contact arms boss and role and hands AttackTime 5 to
        // the role.
        Kit.Touch(acc, 0);
        Assert.False(Boss.Instance.IsBeforeAccelerate || role.IsBeforeAccelerate);
        Kit.Touch(acc);
        Assert.Equal((true, true, 5f), (Boss.Instance.IsBeforeAccelerate, role.IsBeforeAccelerate, role.BossAttackTime));

        int gold = PropManager.Instance.GetPropNum(1);
        // A coin placed 20 ahead and 5 up is gone within a second and gives 10 stage gold, also
        // added to prop 1; the one with speed 0, far behind, stays.
        var coin = Kit.Make<BossHurtGold>("Gold");
        coin.transform.position = role.transform.position + new Vector3(0, 5, 20);
        var stuck = Kit.Make<BossHurtGold>("Stuck", "speed", 0f);
        stuck.transform.position = new Vector3(0, 0, -50);
        EngineHost.Run(1f);
        Assert.True(coin == null && stuck != null);
        Assert.Equal((10, gold + 10), (SceneManager.Instance.stageGold, PropManager.Instance.GetPropNum(1)));
        // After 10.1 s in all, the stuck coin is removed without adding gold.
        EngineHost.Run(9.1f);
        Assert.True(stuck == null && SceneManager.Instance.stageGold == 10);
        // A slow frame runs two fixed steps before the coin is gone.
        var slow = Kit.Make<BossHurtGold>("Slow");
        slow.transform.position = SimDriving.Position;
        // The second FixedUpdate adds nothing: stage gold goes from 10 to 20, not 30.
        slow.SendMessage("FixedUpdate");
        slow.SendMessage("FixedUpdate");
        Assert.Equal(20, SceneManager.Instance.stageGold);
    }

    // The light shows in caves and on road 100002, not during the entrance.
    [Theory]
    [InlineData(false, 0, false, false)]
    [InlineData(true, 0, false, true)]
    [InlineData(false, 2, false, true)]
    [InlineData(true, 2, true, false)]
    public void DinDinLight(bool cave, int time, bool boss, bool lit)
    {
        TestGame.Boot();
        // Only the role's InCave and the GameTime index matter here; by the cases, a cave or time
        // 2 lights it, and the entrance flag turns it off even when both hold.
        new GameObject("Role").AddComponent<SimDriving>().InCave = cave;
        Kit.Make<GameTime>("GameTime", "maps", Kit.Maps(3)).CurIndex = time;
        BossCheck(out _, out _);
        GameObject light = new GameObject();
        Kit.Make<DinDinlight>("DinDin", "light", light);
        BossFristCheckMgr.IsBossFristShow = boss;
        EngineHost.Step();
        Assert.Equal(lit, light.activeSelf);
    }

    // Every Distance: next time (wrapping), lightmaps, sky, kept.
    [Fact]
    public void TimeMovesOnEveryDistance()
    {
        TestGame.Boot();
        Kit.Stage();
        var maps = Kit.Maps(3);
        GameTime time = Kit.Make<GameTime>("GameTime", "maps", maps, "Distance", 10f);
        // Starts at index 2 with three maps; after 1.1 s at Distance 10 it wraps to 0, sets map
        // 0's textures as far lightmaps and turns on sky 2.
        Assert.Equal(2, time.CurIndex);
        EngineHost.Run(1.1f);
        Assert.Equal(0, time.CurIndex);
        Assert.Equal(maps[0].datas, System.Array.ConvertAll(LightmapSettings.lightmaps, l => l.lightmapFar));
        Assert.True(EnvironmentSetting.Instance.skies[2].activeSelf);
        EngineHost.Run(1f);
        // One more second moves it to 1 with environment 3; a new GameTime then starts at 1, the
        // kept index.
        Assert.Equal((1, 3), (time.CurIndex, EnvironmentSetting.Instance.curEnvironment));
        Assert.Equal(1, Kit.Make<GameTime>("NextRun", "maps", maps).CurIndex);
    }

    // ResetTime wraps the kept time; no change while flying.
    [Fact]
    public void ResetTimeAndFlight()
    {
        TestGame.Boot();
        SimDriving role = Kit.Stage();
        var maps = Kit.Maps(2);
        GameTime time = Kit.Make<GameTime>("GameTime", "maps", maps, "Distance", 10f);
        // With two maps, ResetTime goes to index 0 and environment 2 and loads map 0's textures as
        // lightmaps.
        time.ResetTime();
        Assert.Equal((0, 2), (time.CurIndex, EnvironmentSetting.Instance.curEnvironment));
        Assert.Same(maps[0].datas[1], LightmapSettings.lightmaps[1].lightmapFar);
        // SetLipaoV puts the role in flight; the index holds at 0 through 2.5 s and moves to 1
        // only after the flight, saved under the GameTime key.
        role.SetLipaoV();
        EngineHost.Run(2.5f);
        Assert.Equal(0, time.CurIndex);
        EngineHost.Run(1.6f);
        Assert.Equal((1, 1), (time.CurIndex, PlayerData.GetInt("GameTime", -1)));
    }

    // The driver launches the role, arms spark and fireworks; cleanup and reset on disable.
    [Fact]
    public void FireworksFlight()
    {
        TestGame.Boot();
        SimDriving role = Kit.Stage();
        Transform sparkMount = new GameObject().transform, fireMount = new GameObject().transform;
        var ani = new GameObject().AddComponent<Animator>();
        // The fields wire the firework and spark prefabs to their mounts, plus the animator whose
        // start flag marks the launch.
        var ctl = Kit.Make<lipaoController>("Lipao", "lipao", EngineHost.CreatePrefab("Lihua"), "lipaoPos", fireMount,
            "huoxing", EngineHost.CreatePrefab("Huoxing"), "huoxingPos", sparkMount, "ani", ani);
        var v = Kit.Make<lipaoV>("LipaoV", "lipao", ctl);
        EngineHost.Step();
        // Layer 0 touches and a spark event before any launch change nothing.
        Kit.Touch(ctl, 0);
        Kit.Touch(v, 0);
        ctl.SendMessage("OnShowHuoxing", "");
        Assert.False(ani.GetBool("start") || role.IsFlying() || sparkMount.childCount > 0);
        // DRIVER touches on the controller and lipaoV set start and begin the flight; then spark
        // plays the effect, and the firework event mounts Lihua at the mount's origin and hides
        // the animator's object.
        Kit.Touch(ctl);
        Kit.Touch(v);
        Assert.True(ani.GetBool("start") && role.IsFlying());
        ctl.SendMessage("OnShowHuoxing", "");
        Assert.True(SoundMgr.Instance.effSource.isPlaying);
        ctl.SendMessage("OnShowLihua", "");
        Assert.Equal(("Huoxing(Clone)", "Lihua(Clone)"), (sparkMount.GetChild(0).name, fireMount.GetChild(0).name));
        Assert.Equal((Vector3.zero, false), (fireMount.GetChild(0).localPosition, ani.gameObject.activeSelf));
        // The flight ends within 3.1 s.
        EngineHost.Run(3.1f);
        Assert.False(role.IsFlying());

        // Disabling the controller clears the mounted fireworks and the start flag; after
        // re-arming, disabling lipaoV alone shows the animator object again and clears start.
        ctl.gameObject.SetActive(false);
        EngineHost.Step();
        Assert.Equal((0, false), (fireMount.childCount, ani.GetBool("start")));
        ctl.gameObject.SetActive(true);
        Kit.Touch(ctl);
        v.gameObject.SetActive(false);
        Assert.Equal((true, false), (ani.gameObject.activeSelf, ani.GetBool("start")));
    }

    // Ten candies through SceneGen, 1 gold each as the role passes; the dropper goes.
    [Fact]
    public void DroppedCandies()
    {
        TestGame.Boot();
        SimDriving role = Kit.Stage();
        // A prefab named lipaoTangguo carrying the candy component is registered, so the candies
        // the dropper spawns can be counted.
        GameObject candy = EngineHost.CreatePrefab("lipaoTangguo");
        candy.AddComponent<lipaoTangguo>();
        EngineHost.RegisterPrefab("lipaoTangguo", candy);
        var drop = Kit.Make<lipaoDropTangguo>("Drop");
        drop.transform.position = role.transform.position;
        // Ten exist within 0.15 s; by 2.65 s the role has passed them all at 1 gold each, 10 in
        // total, and the dropper is gone by 7.65 s.
        EngineHost.Run(0.15f);
        Assert.Equal(10, Object.FindObjectsOfType<lipaoTangguo>().Length);
        EngineHost.Run(2.5f);
        Assert.Empty(Object.FindObjectsOfType<lipaoTangguo>());
        Assert.Equal(10, SceneManager.Instance.stageGold);
        EngineHost.Run(5f);
        Assert.True(drop == null);
    }

    // The brick timer runs in a stage with a pet; CloneGlodBrick places the brick.
    [Fact]
    public void GoldBrickTimer()
    {
        TestGame.Boot();
        var bug = Kit.Make<jinbichong>("Jinbichong");
        // Neither 31 s outside a stage nor 31 s in a stage without a pet sets isChange; with pet
        // 1, 29 s is not enough and 30.5 s is.
        EngineHost.Run(31f, 0.5f);
        Kit.Stage();
        EngineHost.Run(31f, 0.5f);
        Assert.False(jinbichong.Instance.isChange);
        PetManager.Instance.AddPet(1);
        EngineHost.Run(29f, 0.5f);
        Assert.False(bug.isChange);
        EngineHost.Run(1.5f, 0.5f);
        Assert.True(bug.isChange);

        bug.goldBrick = EngineHost.CreatePrefab("GoldBrick");
        bug.goldBrick.AddComponent<Prop>();
        var mount = new GameObject("Mount") { transform = { position = new Vector3(0, 0, 100) } }.transform;
        // The spot has no parent, so its local position is its position; the brick is parented to
        // the mount at (1,0,2) + (0,0,100) = (1,0,102).
        Prop brick = bug.CloneGlodBrick(new GameObject("Spot") { transform = { localPosition = new Vector3(1, 0, 2) } }.transform, mount);
        Assert.Same(mount, brick.transform.parent);
        Assert.Equal(new Vector3(1, 0, 102), brick.transform.position);
    }
}
