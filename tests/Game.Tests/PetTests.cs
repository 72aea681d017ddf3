/*
 * Tests pet ownership saved under the "PetStatus" key, the pet and reloading config tables, and
 * the Pet component's animation states. Most tests call TestGame.Boot for a fresh game. The table
 * tests instead build a config object and feed it rows from Rows. Listen counts the pet manager's
 * events. StartPet boots, gives the player pet 1 at a chosen level, and builds the pet from
 * MakePet under a role. It then calls EnterGame and can also start stage 1. Behaviour tests then
 * step game time and read the pet's state, clips and positions.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PetTests
{
    /// <summary>
    /// PM and Configs read singletons, so they show whatever the latest TestGame.Boot set up; read
    /// them only after booting.
    /// </summary>
    static PetManager PM { get { return PetManager.Instance; } }
    static ConfigList Configs { get { return Global.Instance.setupMgr.configList; } }

    static int[] Listen()
    {
        // n[0] counts ShowPet events and n[1] counts ChangePet events; an array lets the
        // registered lambdas bump counts that the caller reads afterwards.
        var n = new int[2];
        PM.eventDict.RegistEvent(PetManager.EventCode.ShowPet, () => n[0]++);
        PM.eventDict.RegistEvent(PetManager.EventCode.ChangePet, () => n[1]++);
        return n;
    }

    static List<List<string>> Rows(params string[] lines)
    {
        // Each line becomes one row of cells split on tabs, the shape resetData takes, e.g.
        // "5\t1\tP" gives ["5", "1", "P"].
        return lines.Select(l => l.Split('\t').ToList()).ToList();
    }

    // The pet as a scene holds it: under the role, a Model with the clips, a Shadow, a custom object.
    static Pet MakePet(SimDriving role, PetInfo info)
    {
        // The object is created inactive, so Unity holds back the added Pet's Awake and OnEnable
        // until the object is activated, after the fields below are set.
        var go = new GameObject("Pet");
        go.SetActive(false);
        go.transform.parent = role.transform;
        GameObject model = Prefabs.Child(go, "Model"), shadow = Prefabs.Child(go, "Shadow"), hat = Prefabs.Child(model, "Hat");
        // Each entry is clip:length in seconds, and the lengths set the waits in the tests: ShowIn
        // 1 s, LeaveOut 0.5 s, Idle01 2 s, Idle02 3 s.
        foreach (string c in "Idle:1 Idle01:2 Idle02:3 Run:0.5 Jump:0.6 Left:0.4 Right:0.4 Turn:0.8 LeaveOut:0.5 ShowIn:1 ShowIdle:1.5 IdleCustom:2".Split(' '))
        {
            string[] p = c.Split(':');
            // InvariantCulture keeps "0.5" parsed as one half whatever the machine's locale; only
            // Idle and Run loop.
            Kit.Clips(model, float.Parse(p[1], CultureInfo.InvariantCulture), p[0] == "Idle" || p[0] == "Run" ? WrapMode.Loop : WrapMode.Once, p[0]);
        }
        var pet = go.AddComponent<Pet>();
        pet.anim = model.GetComponent<Animation>();
        pet.Model = model;
        pet.Shadow = shadow;
        pet.petInfo = info;
        // The hat is hidden while ShowIn plays and shown again with IdleCustom.
        Prefabs.SetField(pet, "CustomHideObjs", new[] { hat });
        return pet;
    }

    static Pet StartPet(bool inStage, int level = 1)
    {
        TestGame.Boot();
        PM.AddPet(1);
        // Pet 1 starts at level 1, so level minus one calls to PetLevUp are needed; level 2 gives
        // the pet 2 HP in the dying test.
        for (int i = 1; i < level; i++) PM.PetLevUp(1);
        var role = new GameObject("Role").AddComponent<SimDriving>();
        Pet pet = MakePet(role, PM.getPetInfo());
        pet.EnterGame();
        if (inStage)
        {
            StageManager.Instance.StartStage(1);
            EngineHost.Step();
            EngineHost.Step();
        }
        return pet;
    }

    /// <summary>
    /// The saved text is the current pet, a colon, then "id, level;" pairs: current pet 2, pet 1 at
    /// level 3, pet 2 at level 2. The later "1, 1" does not lower pet 1. Buying pet 3 fires one
    /// ShowPet and makes pet 3 current. The resave drops that duplicate and appends "3, 1;".
    /// </summary>
    [Fact]
    public void PetStatusLoadsAtStartAndBuyingSavesIt()
    {
        TestGame.Boot(() => { PlayerPrefs.SetString("PetStatus", "2:1, 3;2, 2;1, 1;"); PlayerPrefs.Save(); });
        var n = Listen();
        Assert.Equal(2, PM.CurPetIndex);
        Assert.Equal(3, PM.getOwnPetLev(1));
        Assert.Same(PM.GetPetInfoIgnoreOwn(2, 2), PM.getPetInfo());
        PM.BuyPet(3);
        Assert.Equal(1, n[0]);
        Assert.Equal(3, PM.CurPetIndex);
        Assert.Equal("3:1, 3;2, 2;3, 1;", PlayerPrefs.GetString("PetStatus"));
    }

    /// <summary>
    /// With nothing saved, both indexes are 0 and the resave is just "0:". Pairs with no colon
    /// prefix make the first owned pet, 1, current and shown, and the resave puts "1:" in front.
    /// </summary>
    [Theory]
    [InlineData("", 0, "0:")]
    [InlineData("1, 2;3, 1;", 1, "1:1, 2;3, 1;")]
    public void CurrentAndShownPetFallBack(string saved, int cur, string resaved)
    {
        TestGame.Boot(() => { PlayerPrefs.SetString("PetStatus", saved); PlayerPrefs.Save(); });
        Assert.Equal(cur, PM.CurPetIndex);
        Assert.Equal(cur, PM.ShowPetIndex);
        PM.SavePetStatus();
        Assert.Equal(resaved, PlayerPrefs.GetString("PetStatus"));
    }

    /// <summary>
    /// AddPet(9) fires no ShowPet and never reaches the save, and adding pet 2 twice keeps one
    /// entry. SwitchPet(3) shows the unowned pet 3 while CurPetIndex stays 1. Switching to the
    /// owned pet 2 moves both indexes, and the ShowPet count rises from 3 to 5 over the three
    /// switches.
    /// </summary>
    [Fact]
    public void AddBuyAndSwitchFollowOwnership()
    {
        TestGame.Boot();
        var n = Listen();
        PM.AddPet(9);
        Assert.Equal(0, n[0]);
        PM.AddPet(1);
        PM.PetLevUp(1);
        PM.AddPet(2);
        PM.AddPet(2);
        PM.BuyPet(1);
        Assert.Equal(3, n[0]);
        Assert.Equal((1, 2), (PM.CurPetIndex, PM.getOwnPetLev(1)));
        Assert.Equal("1:1, 2;2, 1;", PlayerPrefs.GetString("PetStatus"));
        PM.SwitchPet(3);
        Assert.Equal((3, 1), (PM.ShowPetIndex, PM.CurPetIndex));
        PM.SwitchPet(3);
        PM.SwitchPet(2);
        Assert.Equal((2, 2, 5), (PM.ShowPetIndex, PM.CurPetIndex, n[0]));
        PM.ShowOwnPet();
        Assert.Equal(1, n[1]);
    }

    /// <summary>
    /// Pet 3 tops out at level 3, so four level-ups from level 1 stop there and the save reads
    /// "3:3, 3;". getPetInfo(3, 2) is null while only level 1 is owned. getPetInfo gives null for
    /// the unowned pet 1, while GetPetInfoIgnoreOwn reads the table anyway (5 percent).
    /// </summary>
    [Fact]
    public void LevelUpStopsAtTopAndInfoNeedsOwnedLevel()
    {
        TestGame.Boot();
        Assert.Null(PM.getPetInfo());
        PM.AddPet(3);
        Assert.Null(PM.getPetInfo(3, 2));
        for (int i = 0; i < 4; i++) PM.PetLevUp(3);
        Assert.Equal(3, PM.getOwnPetLev(3));
        Assert.Equal("3:3, 3;", PlayerPrefs.GetString("PetStatus"));
        Assert.Equal(36, PM.getPetInfo(3, 3).ScoreBuffPercent);
        Assert.Same(PM.getPetInfo(3, 3), PM.getPetInfo());
        Assert.Equal(0, PM.getOwnPetLev(1));
        Assert.Null(PM.getPetInfo(1, 1));
        Assert.Equal(5, PM.GetPetInfoIgnoreOwn(1, 1).ScoreBuffPercent);
    }

    /// <summary>
    /// The shipped tables answer these values, e.g. pet 2 at level 3 costs 30000 Gold, and role 3's
    /// reloading at index 2 costs 150 Jewel.
    /// </summary>
    [Fact]
    public void ShippedTablesLoadAtStart()
    {
        TestGame.Boot();
        PetInfo p = Configs.configPet.GetPetInfo(2, 3);
        Assert.Equal(("Pet_2", 24, 3, WorthType.Gold, 30000), (p.prefab, p.ScoreBuffPercent, p.HP, p.worth.type, p.worth.count));
        ReloadingInfo r = Configs.configReloading.GetReInfo(3, 2);
        Assert.Equal(("Role_3_2", 150, WorthType.Jewel, 150), (r.prefabName, r.prise, r.worth.type, r.worth.count));
    }

    [Fact]
    public void DownloadedTableWinsOverShipped()
    {
        TestGame.Boot(() =>
        {
            string dir = Path.Combine(Application.persistentDataPath, "Configs");
            Directory.CreateDirectory(dir);
            // The row reads pet 7, level 1, prefab Pet_7, score buff 50 in the fifth cell, HP 4 in
            // the sixth, and its worth JSON in the eighth.
            File.WriteAllText(Path.Combine(dir, "cfg_pet.txt"), "head\n7\t1\tPet_7\tx\t50\t4\ti\t{\"Jewel\":9}\tt\ts\tc\n\n");
        });
        Assert.Equal(4, Configs.configPet.GetPetInfo(7, 1).HP);
        // Pet 1 is gone, so the downloaded file replaces the shipped pet table rather than merging
        // with it; the reloading table still comes from the shipped data.
        Assert.Null(Configs.configPet.GetPetInfo(1, 1));
        Assert.Equal("Role_1_0", Configs.configReloading.GetReInfo(1).prefabName);
    }

    [Fact]
    public void PetTableSortsAndClampsLevels()
    {
        var cfg = ScriptableObject.CreateInstance<ConfigPet>();
        ((IConfig)cfg).resetData(Rows(
            "5\t3\tP\tn\t30\t3\ti\t{\"Gold\":300}\tt\ts\tc",
            "5\t1\tP\tn\t10\t1\ti\t{\"Jewel\":100}\tt\ts\tc",
            "6\t1\tQ\tn\t1\t1\ti\t{}\tt\ts\tc",
            "5\t2\tP\tn\t20\t2\ti\t{\"Gold\":200,\"Jewel\":1}\tt\ts\tc"));
        // Rows arrive in any order and are sorted by level; asking for level 7 of pet 5 gives the
        // top level 3, score buff 30.
        Assert.Equal(new[] { 10, 20, 30, 30 }, new[] { 1, 2, 3, 7 }.Select(l => cfg.GetPetInfo(5, l).ScoreBuffPercent));
        Assert.Null(cfg.GetPetInfo(5, 0));
        Assert.Null(cfg.GetPetInfo(8, 1));
        // Pet 5's top level is 3, and the unknown pet 8 counts as already at max level.
        Assert.Equal((3, false, true, true), (cfg.MaxLevelOfPet(5), cfg.IsPetAtMaxLevel(5, 2), cfg.IsPetAtMaxLevel(5, 3), cfg.IsPetAtMaxLevel(8, 0)));
        Assert.Equal((WorthType.Jewel, 100), (cfg.GetPetInfo(5, 1).worth.type, cfg.GetPetInfo(5, 1).worth.count));
        // With two currencies in one worth, the test expects Gold 200; an empty "{}" gives count
        // 0.
        Assert.Equal((WorthType.Gold, 200), (cfg.GetPetInfo(5, 2).worth.type, cfg.GetPetInfo(5, 2).worth.count));
        Assert.Equal(0, cfg.GetPetInfo(6, 1).worth.count);
    }

    [Fact]
    public void ReloadingTableGroupsByRoleAndSortsByIndex()
    {
        // Columns are role, index, price, prefab name, two more cells, then the worth JSON in the
        // seventh.
        var cfg = ScriptableObject.CreateInstance<ReloadingConfig>();
        ((IConfig)cfg).resetData(Rows(
            "1\t2\t50\tA2\ti\tn\t{\"Jewel\":50}",
            "2\t0\t0\tB0\ti\tn\t{\"Gold\":0}",
            "1\t0\t0\tA0\ti\tn\t{\"Gold\":0}",
            "1\t1\t900\tA1\ti\tn\t{\"Gold\":900}"));
        Assert.Equal(new[] { "A0", "A1", "A2" }, cfg.GetRoleReInfo(1).Select(r => r.prefabName));
        // GetReInfo with only a role reads that role's index 0.
        Assert.Equal("B0", cfg.GetReInfo(2).prefabName);
        Assert.Equal((WorthType.Gold, 900), (cfg.GetReInfo(1, 1).worth.type, cfg.GetReInfo(1, 1).worth.count));
        // An unknown index or role gives null from GetReInfo, while GetRoleReInfo throws
        // KeyNotFoundException for an unknown role.
        Assert.Null(cfg.GetReInfo(1, 5));
        Assert.Null(cfg.GetReInfo(4));
        Assert.Throws<KeyNotFoundException>(() => cfg.GetRoleReInfo(4));
    }

    [Fact]
    public void PetIdlesThenRunsBesideTheRoleInAStage()
    {
        Pet pet = StartPet(false);
        // Before any stage the pet idles; once stage 1 runs, it leaves the role's hierarchy and
        // runs 0.6 to the side, level on y and up to 0.21 behind on z.
        EngineHost.Run(1.1f);
        Assert.Equal(Pet.PetState.PetIdle, pet.curState);
        Assert.True(pet.anim.IsPlaying("Idle"));
        StageManager.Instance.StartStage(1);
        EngineHost.Run(0.5f);
        Assert.Equal(Pet.PetState.PetRun, pet.curState);
        Assert.True(pet.anim.IsPlaying("Run"));
        Vector3 d = pet.transform.position - SimDriving.Position;
        Assert.Null(pet.transform.parent);
        Assert.Equal((0.6f, 0f), ((float)System.Math.Round(d.x, 3), (float)System.Math.Round(d.y, 3)));
        Assert.InRange(d.z, -0.21f, 0f);
    }

    [Fact]
    public void IdleVariantsEachPlayTheirClipLength()
    {
        Pet pet = StartPet(false);
        var runs = new List<(string clip, float at)>();
        // 2000 frames are sampled, and a new (clip, start time) entry is logged only when the
        // playing idle clip changes; "-" marks frames with no idle clip.
        for (int i = 0; i < 2000; i++)
        {
            EngineHost.Step();
            string c = new[] { "Idle", "Idle01", "Idle02" }.FirstOrDefault(pet.anim.IsPlaying) ?? "-";
            if (runs.Count == 0 || runs[runs.Count - 1].clip != c) runs.Add((c, Time.time));
        }
        // Count - 1 leaves out the last run, whose end was never seen. Each variant lasts from its
        // start to the next run's start, e.g. Idle01 must last 2 s give or take 0.03.
        var variants = Enumerable.Range(0, runs.Count - 1).Where(i => runs[i].clip.StartsWith("Idle0")).ToList();
        Assert.Contains(variants, i => runs[i].clip == "Idle01");
        Assert.Contains(variants, i => runs[i].clip == "Idle02");
        foreach (int i in variants)
            Assert.InRange(runs[i + 1].at - runs[i].at, pet.anim[runs[i].clip].length - 0.03f, pet.anim[runs[i].clip].length + 0.03f);
    }

    [Theory]
    [InlineData(KeyCode.LeftArrow, Pet.PetState.PetLeft, "Left")]
    [InlineData(KeyCode.RightArrow, Pet.PetState.PetRight, "Right")]
    [InlineData(KeyCode.UpArrow, Pet.PetState.PetJump, "Jump")]
    public void RoleMovesPlayTheirClipThenRunAgain(KeyCode key, Pet.PetState state, string clip)
    {
        // Each arrow key moves the role, and the pet changes state and clip within one frame. The
        // 0.7 s wait outlasts the 0.6 s Jump and the 0.4 s side clips, so the pet is back in Run.
        Pet pet = StartPet(true);
        EngineHost.PressKey(key);
        EngineHost.Step();
        Assert.Equal(state, pet.curState);
        Assert.True(pet.anim.IsPlaying(clip));
        EngineHost.Run(0.7f);
        Assert.Equal(Pet.PetState.PetRun, pet.curState);
        Assert.True(pet.anim.IsPlaying("Run"));
    }

    [Fact]
    public void ShowInHandsOverToShowAndItsCustomIdle()
    {
        Pet pet = StartPet(false);
        GameObject hat = pet.Model.transform.GetChild(0).gameObject;
        // With isShowAvatar false, asking for PetShowIn lands in PetShow a frame later with
        // animName2 "ShowIn" and the hat hidden. After the 1 s ShowIn clip, IdleCustom plays and
        // the hat returns.
        SimDriving.isShowAvatar = false;
        pet.setState((int)Pet.PetState.PetShowIn);
        EngineHost.Step();
        Assert.Equal((Pet.PetState.PetShow, "ShowIn", false), (pet.curState, Pet.animName2, hat.activeSelf));
        EngineHost.Run(1.1f);
        Assert.True(pet.anim.IsPlaying("IdleCustom"));
        Assert.True(hat.activeSelf);
    }

    [Fact]
    public void DyingTurnsWhileHpLastsThenLeaves()
    {
        Pet pet = StartPet(true, 2);
        Assert.Equal(2, pet.HP);
        // The first death while HP lasts turns the pet: PetRevive, the Turn clip, and Model moved
        // to x -0.7. Within 1 s it is back in Run at x 0.
        pet.Coroutine_Die();
        EngineHost.Step();
        Assert.Equal(Pet.PetState.PetRevive, pet.curState);
        Assert.True(pet.anim.IsPlaying("Turn"));
        Assert.Equal(-0.7f, pet.Model.transform.localPosition.x, 3);
        EngineHost.Run(1f);
        Assert.Equal(Pet.PetState.PetRun, pet.curState);
        Assert.Equal(0f, pet.Model.transform.localPosition.x, 3);
        // The second death sets die and plays LeaveOut, and 0.5 s later, the clip's length, the
        // pet object is inactive.
        pet.Coroutine_Die();
        EngineHost.Run(1f);
        Assert.True(pet.die);
        Assert.True(pet.anim.IsPlaying("LeaveOut"));
        EngineHost.Run(0.5f);
        Assert.False(pet.gameObject.activeSelf);
    }

    [Fact]
    public void PetKeepsUpWithLaneChangesAndGoesAfterTheStage()
    {
        Pet pet = StartPet(true);
        EngineHost.Run(0.5f);
        EngineHost.PressKey(KeyCode.LeftArrow);
        EngineHost.Step();
        EngineHost.Step();
        // Two frames after a left lane change, the pet sits 2.4 to the role's right instead of
        // 0.6, and it closes the gap within 0.5 s.
        Assert.Equal(2.4f, pet.transform.position.x - SimDriving.Position.x, 3);
        EngineHost.Run(0.5f);
        Assert.Equal(0.6f, pet.transform.position.x - SimDriving.Position.x, 3);
        StageManager.Instance.EndStage(1, false);
        EngineHost.Step();
        // Ending the stage destroys the pet; Unity's overloaded == makes a destroyed object
        // compare equal to null.
        Assert.True(pet == null);
    }

    [Fact]
    public void ModelHidesWhileTheRoleFlies()
    {
        Pet pet = StartPet(true);
        // SetLipaoV hides Model and Shadow at once; they are still hidden at 1 s and shown again
        // by 3.1 s.
        SimDriving.Instance.SetLipaoV();
        Assert.False(pet.Model.activeSelf || pet.Shadow.activeSelf);
        EngineHost.Run(1f);
        Assert.False(pet.Model.activeSelf || pet.Shadow.activeSelf);
        EngineHost.Run(2.1f);
        Assert.True(pet.Model.activeSelf && pet.Shadow.activeSelf);
    }

    [Fact]
    public void DisabledPetHearsNoRoleEvents()
    {
        Pet pet = StartPet(true);
        // While the pet object is inactive, a lane change and SetLipaoV leave its state and Model
        // untouched; once active again it reacts to the next move.
        pet.gameObject.SetActive(false);
        EngineHost.PressKey(KeyCode.LeftArrow);
        EngineHost.Step();
        SimDriving.Instance.SetLipaoV();
        Assert.Equal(Pet.PetState.PetRun, pet.curState);
        Assert.True(pet.Model.activeSelf);
        pet.gameObject.SetActive(true);
        EngineHost.PressKey(KeyCode.RightArrow);
        EngineHost.Step();
        Assert.Equal(Pet.PetState.PetRight, pet.curState);
    }

    [Fact]
    public void ReloadingListHandsOutClonesByName()
    {
        TestGame.Boot();
        var list = ScriptableObject.CreateInstance<ReloadingList>();
        list.listReloadingPrefab = Configs.configReloading.GetRoleReInfo(2).Select(r => EngineHost.CreatePrefab(r.prefabName)).ToList();
        // A null entry sits after role 2's prefabs and does not stop Deserialize.
        list.listReloadingPrefab.Add(null);
        list.Deserialize();
        string name = Configs.configReloading.GetReInfo(2, 1).prefabName;
        // Each lookup by prefab name returns a new active clone named with Unity's "(Clone)"
        // suffix; an unknown name gives null.
        GameObject a = list.GetReloadingPrefab(name), b = list.GetReloadingPrefab(name);
        Assert.Equal("Role_2_1(Clone)", a.name);
        Assert.NotSame(a, b);
        Assert.True(a.activeInHierarchy && b.activeInHierarchy);
        Assert.Null(list.GetReloadingPrefab("Role_9_9"));
    }
}
