using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// Scene objects as a level holds them, for the scene and ambient tests.
static class Kit
{
    // On a new (named) or given object; fields are set before Awake/OnEnable, as a scene's are.
    public static T Make<T>(object at, params object[] fields) where T : Component
    {
        GameObject go = at as GameObject ?? new GameObject((string)at);
        go.SetActive(false);
        T c = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, fields[i + 1]);
        go.SetActive(true);
        return c;
    }

    public static Animation Clips(GameObject go, float length, WrapMode mode, params string[] names)
    {
        Animation anim = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
        foreach (string n in names) anim.AddClip(new AnimationClip { name = n, length = length, wrapMode = mode }, n);
        return anim;
    }

    public static void Touch(Component target, int layer = Layer.DRIVER)
    {
        target.SendMessage("OnTriggerEnter", new GameObject("Contact") { layer = layer }.AddComponent<BoxCollider>());
    }

    public static List<GameTime.GameTimeLightmap> Maps(int n)
    {
        var maps = new List<GameTime.GameTimeLightmap>();
        for (int i = 0; i < n; i++)
            maps.Add(new GameTime.GameTimeLightmap { datas = new List<Texture2D> { new Texture2D(i, 1), new Texture2D(i, 2) } });
        return maps;
    }

    // A started stage: role, four road clips at y 2, five skies and the boss sky, camera clip, sounds.
    public static SimDriving Stage()
    {
        var role = new GameObject("Role").AddComponent<SimDriving>();
        var gen = new GameObject("SceneGen").AddComponent<SceneGen>();
        for (int i = 0; i < 4; i++)
            gen.roadClips.Add(new RoadClip { exteriorObj = new GameObject("Road") });
        gen.roadClips.ForEach(r => r.exteriorObj.transform.position = new Vector3(0, 2, 0));
        var env = new GameObject("Environment").AddComponent<EnvironmentSetting>();
        env.skies = new[] { new GameObject(), new GameObject(), new GameObject(), new GameObject(), new GameObject() };
        env.bossSky = new GameObject("BossSky");
        var cam = new GameObject("Camera");
        cam.AddComponent<CameraFollowCar>();
        Clips(cam, 2, WrapMode.Once, "BossFristShow");
        cam.AddComponent<CameraAnim>();
        EngineHost.RegisterPrefab("Sound/Boss", new AudioClip { name = "Boss", length = 60 });
        EngineHost.RegisterPrefab("Sound/LiPao", new AudioClip { length = 1 });
        StageManager.Instance.StartStage(1);
        EngineHost.Step();
        return role;
    }
}

public class SceneTests
{
    static BossFristCheckMgr BossCheck(out GameObject dengdeng, out GameObject show)
    {
        dengdeng = new GameObject("dengdeng");
        show = new GameObject("BossShow");
        var mgr = Kit.Make<BossFristCheckMgr>("BossCheck", "dengdeng", dengdeng, "BOSSStartShow", show, "ac_boss", new AudioClip { length = 1 });
        EngineHost.Step();
        return mgr;
    }

    // J20: the boss entrance takes the stage over and hands it back after 5.2 s or on disable; the sky switches once.
    [Fact]
    public void BossEntranceTakesOverAndRestores()
    {
        TestGame.Boot();
        SimDriving role = Kit.Stage();
        BossFristCheckMgr mgr = BossCheck(out GameObject dengdeng, out GameObject show);
        GameObject bossSky = EnvironmentSetting.Instance.bossSky;
        Assert.Equal((true, false), (dengdeng.activeSelf, show.activeSelf));

        BossFristCheckMgr.Instance.ShowBossAnim();
        float z = role.PosZ;
        EngineHost.Step();
        Assert.Equal(z, role.PosZ);
        Assert.Equal((false, true, true), (dengdeng.activeSelf, show.activeSelf, bossSky.activeSelf));
        Assert.Equal(CameraFollowCar.Mode.Waiting, CameraFollowCar.Instance.mode);
        Assert.True(CameraAnim.Instance.GetComponent<Animation>().IsPlaying("BossFristShow"));
        Assert.Equal("Boss", SoundMgr.Instance.bgSource.clip.name);
        Assert.True(SoundMgr.Instance.bgSource.isPlaying && SoundMgr.Instance.effSource.isPlaying);
        Assert.Equal(new[] { 0f, 0f, 0f, 2f }, SceneGen.Instance.GetRoadClips().ConvertAll(r => r.exteriorObj.transform.position.y));
        EngineHost.Run(5.1f);
        Assert.True(show.activeSelf);
        EngineHost.Run(0.2f);
        Assert.Equal((true, false, false), (dengdeng.activeSelf, show.activeSelf, bossSky.activeSelf));
        Assert.Equal(CameraFollowCar.Mode.NormalFollow, CameraFollowCar.Instance.mode);
        Assert.True(role.PosZ > z);

        mgr.ShowBossAnim();
        EngineHost.Step();
        Assert.Equal((true, false), (show.activeSelf, bossSky.activeSelf));
        z = role.PosZ;
        mgr.gameObject.SetActive(false);
        Assert.Equal((true, false), (dengdeng.activeSelf, show.activeSelf));
        EngineHost.Step();
        Assert.True(role.PosZ > z);
    }

    // J20: only the driver arms the boss and the role.
    [Fact]
    public void AcceleratorArmsBossAndRoleOnlyForTheDriver()
    {
        TestGame.Boot();
        SimDriving role = Kit.Stage();
        var acc = Kit.Make<Accelerator_boss>("Accelerator", "AttackTime", 5f);
        Kit.Touch(acc, 0);
        Assert.False(Boss.Instance.IsBeforeAccelerate || role.IsBeforeAccelerate);
        Kit.Touch(acc);
        Assert.Equal((true, true, 5f), (Boss.Instance.IsBeforeAccelerate, role.IsBeforeAccelerate, role.BossAttackTime));
    }

    // J20: a coin reaching the role gives 10 gold once; one that never arrives goes after 10 s.
    [Fact]
    public void BossGoldFliesToTheRoleAndGivesTenGoldOnce()
    {
        TestGame.Boot();
        SimDriving role = Kit.Stage();
        int gold = PropManager.Instance.GetPropNum(1);
        var coin = Kit.Make<BossHurtGold>("Gold");
        coin.transform.position = role.transform.position + new Vector3(0, 5, 20);
        var stuck = Kit.Make<BossHurtGold>("Stuck", "speed", 0f);
        stuck.transform.position = new Vector3(0, 0, -50);
        EngineHost.Run(1f);
        Assert.True(coin == null && stuck != null);
        Assert.Equal((10, gold + 10), (SceneManager.Instance.stageGold, PropManager.Instance.GetPropNum(1)));
        EngineHost.Run(9.1f);
        Assert.True(stuck == null);
        Assert.Equal(10, SceneManager.Instance.stageGold);
    }

    // J20: the light shows in caves and on road 100002, never during the boss entrance.
    [Theory]
    [InlineData(false, 0, false, false)]
    [InlineData(true, 0, false, true)]
    [InlineData(false, 2, false, true)]
    [InlineData(false, 1, false, false)]
    [InlineData(true, 2, true, false)]
    public void DinDinLightFollowsCaveRoadAndBossEntrance(bool cave, int time, bool boss, bool lit)
    {
        TestGame.Boot();
        new GameObject("Role").AddComponent<SimDriving>().InCave = cave;
        Kit.Make<GameTime>("GameTime", "maps", Kit.Maps(3)).CurIndex = time;
        BossCheck(out _, out _);
        var light = new GameObject("Light");
        Kit.Make<DinDinlight>("DinDin", "light", light);
        BossFristCheckMgr.IsBossFristShow = boss;
        EngineHost.Step();
        Assert.Equal(lit, light.activeSelf);
    }

    // J21: every Distance the run moves to the next time (wrapping), swaps lightmaps and sky, and keeps it.
    [Fact]
    public void RunMovesToTheNextTimeEveryDistanceAndKeepsIt()
    {
        TestGame.Boot();
        Kit.Stage();
        var maps = Kit.Maps(3);
        GameTime time = Kit.Make<GameTime>("GameTime", "maps", maps, "Distance", 10f);
        Assert.Equal(2, time.CurIndex);
        EngineHost.Run(1.1f);
        Assert.Equal(0, time.CurIndex);
        Assert.Equal(maps[0].datas, System.Array.ConvertAll(LightmapSettings.lightmaps, l => l.lightmapFar));
        Assert.True(EnvironmentSetting.Instance.skies[2].activeSelf);
        EngineHost.Run(1f);
        Assert.Equal((1, 3), (time.CurIndex, EnvironmentSetting.Instance.curEnvironment));
        Assert.Same(maps[1].datas[0], LightmapSettings.lightmaps[0].lightmapFar);
        Assert.Equal(1, Kit.Make<GameTime>("NextRun", "maps", maps).CurIndex);
    }

    // J21: ResetTime wraps the kept time into the maps; nothing changes while flying.
    [Fact]
    public void ResetTimeWrapsAndFlightsKeepTheTime()
    {
        TestGame.Boot();
        SimDriving role = Kit.Stage();
        var maps = Kit.Maps(2);
        GameTime time = Kit.Make<GameTime>("GameTime", "maps", maps, "Distance", 10f);
        time.ResetTime();
        Assert.Equal((0, 2), (time.CurIndex, EnvironmentSetting.Instance.curEnvironment));
        Assert.Same(maps[0].datas[1], LightmapSettings.lightmaps[1].lightmapFar);
        role.SetLipaoV();
        EngineHost.Run(2.5f);
        Assert.Equal(0, time.CurIndex);
        EngineHost.Run(1.6f);
        Assert.Equal((1, 1), (time.CurIndex, PlayerData.GetInt("GameTime", -1)));
    }

    static lipaoController Lipao(out Transform sparkMount, out Transform fireMount, out Animator ani)
    {
        sparkMount = new GameObject("SparkMount").transform;
        fireMount = new GameObject("FireMount").transform;
        ani = new GameObject("LipaoModel").AddComponent<Animator>();
        return Kit.Make<lipaoController>("Lipao", "lipao", EngineHost.CreatePrefab("Lihua"), "lipaoPos", fireMount,
            "huoxing", EngineHost.CreatePrefab("Huoxing"), "huoxingPos", sparkMount, "ani", ani);
    }

    // J23: the driver launches the role; the animation events bring spark and fireworks.
    [Fact]
    public void FireworksLaunchTheRoleAndSpawnSparkAndFireworks()
    {
        TestGame.Boot();
        SimDriving role = Kit.Stage();
        var flight = new List<string>();
        role.RoleFlyStart += p => flight.Add("start");
        role.RoleFlyEnd += p => flight.Add("end");
        lipaoController ctl = Lipao(out Transform sparkMount, out Transform fireMount, out Animator ani);
        var v = Kit.Make<lipaoV>("LipaoV", "lipao", ctl);
        EngineHost.Step();
        Kit.Touch(ctl);
        Kit.Touch(v);
        Assert.True(ani.GetBool("start") && role.IsFlying());
        ctl.SendMessage("OnShowHuoxing", "");
        Assert.True(SoundMgr.Instance.effSource.isPlaying);
        ctl.SendMessage("OnShowLihua", "");
        Assert.Equal(("Huoxing(Clone)", "Lihua(Clone)"), (sparkMount.GetChild(0).name, fireMount.GetChild(0).name));
        Assert.Equal(Vector3.zero, fireMount.GetChild(0).localPosition);
        Assert.False(ani.gameObject.activeSelf);
        EngineHost.Run(3.1f);
        Assert.False(role.IsFlying());
        Assert.Equal(new[] { "start", "end" }, flight);
    }

    // J23: other contacts start nothing; disabling cleans up and lipaoV resets the controller.
    [Fact]
    public void FireworksNeedTheDriverAndCleanUpOnDisable()
    {
        TestGame.Boot();
        SimDriving role = Kit.Stage();
        lipaoController ctl = Lipao(out Transform sparkMount, out Transform fireMount, out Animator ani);
        var v = Kit.Make<lipaoV>("LipaoV", "lipao", ctl);
        Kit.Touch(ctl, 0);
        Kit.Touch(v, 0);
        ctl.SendMessage("OnShowHuoxing", "");
        ctl.SendMessage("OnShowLihua", "");
        Assert.False(ani.GetBool("start") || role.IsFlying());
        Assert.Equal(0, sparkMount.childCount + fireMount.childCount);

        Kit.Touch(ctl);
        ctl.SendMessage("OnShowLihua", "");
        ctl.gameObject.SetActive(false);
        EngineHost.Step();
        Assert.Equal((0, false), (fireMount.childCount, ani.GetBool("start")));
        ctl.gameObject.SetActive(true);
        ctl.SendMessage("OnShowLihua", "");
        Assert.Equal(0, fireMount.childCount);

        Kit.Touch(ctl);
        ctl.SendMessage("OnShowLihua", "");
        v.gameObject.SetActive(false);
        Assert.Equal((true, false), (ani.gameObject.activeSelf, ani.GetBool("start")));
    }

    // J23: ten candies drop through SceneGen, each gives 1 gold as the role passes; the dropper goes.
    [Fact]
    public void DroppedCandiesGiveOneGoldEachAsTheRolePasses()
    {
        TestGame.Boot();
        SimDriving role = Kit.Stage();
        GameObject candy = EngineHost.CreatePrefab("lipaoTangguo");
        candy.AddComponent<lipaoTangguo>();
        EngineHost.RegisterPrefab("lipaoTangguo", candy);
        var drop = Kit.Make<lipaoDropTangguo>("Drop");
        drop.transform.position = role.transform.position;
        EngineHost.Step();
        Assert.Empty(Object.FindObjectsOfType<lipaoTangguo>());
        EngineHost.Run(0.1f);
        Assert.Equal(10, Object.FindObjectsOfType<lipaoTangguo>().Length);
        EngineHost.Run(2.5f);
        Assert.Empty(Object.FindObjectsOfType<lipaoTangguo>());
        Assert.Equal(10, SceneManager.Instance.stageGold);
        Assert.True(drop != null);
        EngineHost.Run(5f);
        Assert.True(drop == null);
    }

    // J23: the gold-brick timer runs only in a stage with a pet; CloneGlodBrick places the brick.
    [Fact]
    public void GoldBrickTimerNeedsStageAndPetAndCloneIsPlaced()
    {
        TestGame.Boot();
        var bug = Kit.Make<jinbichong>("Jinbichong");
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
        var mount = new GameObject("Mount").transform;
        mount.position = new Vector3(0, 0, 100);
        var spot = new GameObject("Spot").transform;
        spot.localPosition = new Vector3(1, 0, 2);
        Prop brick = bug.CloneGlodBrick(spot, mount);
        Assert.Same(mount, brick.transform.parent);
        Assert.Equal(new Vector3(1, 0, 102), brick.transform.position);
    }
}
