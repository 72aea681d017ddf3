using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AmbientTests
{
    static Material Mat(string name) { return new Material(Shader.Find(name)); }

    // J22: a single butterfly flies to its point and back, turning at each end; type Three only gets materials.
    [Fact]
    public void ButterflyFliesBetweenItsPointsAndTurns()
    {
        TestGame.Boot();
        var target = new GameObject("Target");
        target.transform.position = new Vector3(10, 0, 0);
        MeshRenderer marker = target.AddComponent<MeshRenderer>();
        BoxCollider box = target.AddComponent<BoxCollider>();
        var fly = new GameObject("Fly");
        var skins = new[] { new GameObject("Skin").AddComponent<SkinnedMeshRenderer>() };
        var mats = new[] { Mat("a"), Mat("b") };
        Kit.Make<Butterfly>("Butterfly", "targetTrans", target.transform, "butterfly", fly, "meshRenders", skins, "mat", mats, "timeScale", 2f);
        var still = new GameObject("Still");
        still.transform.position = new Vector3(5, 5, 5);
        var skins3 = new[] { new GameObject("Skin3").AddComponent<SkinnedMeshRenderer>() };
        Kit.Make<Butterfly>("Butterflies", "type", Butterfly.ButterflyType.Three, "butterfly", still, "meshRenders", skins3, "mat", mats);
        EngineHost.Step();
        Assert.False(marker.enabled || box.enabled);
        Assert.Contains(skins[0].material, mats);
        Assert.Contains(skins3[0].material, mats);

        EngineHost.Run(0.5f);
        Assert.InRange((fly.transform.position - target.transform.position).magnitude, 0f, 0.5f);
        Assert.InRange(Quaternion.Angle(fly.transform.rotation, Quaternion.Euler(0, 180, 0)), 0f, 1f);
        EngineHost.Run(0.55f);
        Assert.InRange(fly.transform.position.magnitude, 0f, 2f);
        Assert.InRange(Quaternion.Angle(fly.transform.rotation, Quaternion.identity), 0f, 1f);
        Assert.Equal(new Vector3(5, 5, 5), still.transform.position);
    }

    // J22: fish and worms pick their clips, move only swimming or walking, and turn at their bounds.
    [Fact]
    public void FishAndWormsPickClipsMoveAndTurnAtTheirBounds()
    {
        TestGame.Boot();
        Animation fish = Kit.Clips(Kit.Make<FishControl>("Fish").gameObject, 1, WrapMode.Once, "Swam", "Jump");
        Animation worm = Kit.Clips(Kit.Make<WormControl>("Worm").gameObject, 1, WrapMode.Once, "Walk", "Idle");
        var seen = new HashSet<string>();
        float fishFar = 0, wormFar = 0;
        for (int i = 0; i < 1500; i++)
        {
            Vector3 f = fish.transform.localPosition, w = worm.transform.localPosition;
            bool jumping = fish.IsPlaying("Jump"), idle = worm.IsPlaying("Idle");
            EngineHost.Step();
            if (jumping && fish.IsPlaying("Jump")) Assert.Equal(f, fish.transform.localPosition);
            if (idle && worm.IsPlaying("Idle")) Assert.Equal(w, worm.transform.localPosition);
            foreach (string c in new[] { "Swam", "Jump", "Walk", "Idle" })
                if (fish.IsPlaying(c) || worm.IsPlaying(c)) seen.Add(c);
            fishFar = Mathf.Max(fishFar, Mathf.Abs(fish.transform.localPosition.z));
            wormFar = Mathf.Max(wormFar, worm.transform.localPosition.magnitude);
        }
        Assert.Equal(4, seen.Count);
        Assert.InRange(fishFar, 80f, 80.5f);
        Assert.InRange(wormFar, 19.8f, 20.3f);
    }

    // J22: the lantern rises when the role comes near, idles at the top and rises again later.
    [Fact]
    public void LanternRisesNearTheRoleIdlesAtTheTopAndRisesAgain()
    {
        TestGame.Boot();
        SimDriving role = new GameObject("Role").AddComponent<SimDriving>();
        var lamp = new GameObject("Lamp");
        Animation anim = Kit.Clips(new GameObject("Rope"), 1, WrapMode.Loop, "Pull", "Idle");
        var lantern = Kit.Make<Lantern>("Lantern", "lanternObj", lamp, "anim", anim, "lanternHeight", 6f, "upSpeed", 2f);
        lantern.transform.position = new Vector3(0, 0, 50);
        EngineHost.Step();
        Assert.False(anim.isPlaying);
        role.transform.position = new Vector3(0, 0, 40);
        EngineHost.Step();
        Assert.True(anim.IsPlaying("Pull"));
        Assert.Equal(4, lamp.transform.position.y, 1);
        role.transform.position = Vector3.zero;
        EngineHost.Run(1.1f);
        Assert.True(anim.IsPlaying("Idle"));
        Assert.True(lamp.transform.position.y >= 6);
        role.transform.position = new Vector3(0, 0, 40);
        EngineHost.Step();
        Assert.True(anim.IsPlaying("Pull"));
        Assert.Equal(4, lamp.transform.position.y, 1);
    }

    // J22: lotus and eraser answer only the driver (smoke at the eraser); traps play at half speed.
    [Fact]
    public void LotusAndEraserAnswerTheDriverAndTrapsPlayAtHalfSpeed()
    {
        TestGame.Boot();
        Animation petals = Kit.Clips(new GameObject("Petals"), 1, WrapMode.Once, "Open");
        var lotus = Kit.Make<Lotus>("Lotus", "ani", petals);
        Animation wipe = Kit.Clips(new GameObject("Wipe"), 1, WrapMode.Once, "Take 001");
        var trigger = Kit.Make<BlackBoardEraserTrigger>("EraserTrigger", "ani", wipe);
        var eraser = Kit.Make<BlackBoardEraser>("Eraser", "Smoke", EngineHost.CreatePrefab("Smoke"));
        eraser.transform.position = new Vector3(3, 2, 1);
        Kit.Touch(lotus, 0);
        Kit.Touch(trigger, 0);
        Assert.False(petals.isPlaying || wipe.isPlaying);
        Assert.Equal(0, eraser.transform.childCount);
        Kit.Touch(lotus);
        Kit.Touch(trigger);
        Assert.True(petals.IsPlaying("Open") && wipe.IsPlaying("Take 001"));
        Transform smoke = eraser.transform.GetChild(0);
        Assert.Equal("Smoke(Clone)", smoke.name);
        Assert.True(eraser.transform.position == smoke.position);

        var trap = new GameObject("Trap");
        Kit.Clips(trap, 1, WrapMode.Loop, "Take 001");
        Kit.Make<Traps>(trap);
        EngineHost.Step();
        Assert.Equal(0.5f, trap.GetComponent<Animation>()["Take 001"].speed);
    }

    // J22: while paused the clip runs on real time, ending, looping or reversing by its wrap mode.
    [Theory]
    [InlineData(WrapMode.Loop, 0.28f, true)]
    [InlineData(WrapMode.PingPong, 0.72f, true)]
    [InlineData(WrapMode.ClampForever, 1.39f, true)]
    [InlineData(WrapMode.Once, 0f, false)]
    [InlineData(WrapMode.Default, 0f, false)]
    public void IgnoreTimePlaysOnRealTimeWhilePaused(WrapMode mode, float at, bool playing)
    {
        TestGame.Boot();
        Time.timeScale = 0;
        var go = new GameObject("Paused");
        Animation anim = Kit.Clips(go, 0.9f, mode, "Show");
        Kit.Make<IgnoreTime>(go, "clipName", "Show");
        EngineHost.Run(1.25f, 0.25f);
        Assert.Equal(at, anim["Show"].normalizedTime, 2);
        Assert.Equal(playing, anim.IsPlaying("Show"));
    }

    // J22: trans is flagged for one frame at 15 s, then every 10 s; the show and the hand's pick-ups.
    [Fact]
    public void XiaotouFlagsTransShowsAndHidesThePickUps()
    {
        TestGame.Boot();
        var ani = new GameObject("Thief").AddComponent<Animator>();
        var chuang = new GameObject("Chuang");
        chuang.transform.position = new Vector3(1, 2, 3);
        var shou = new GameObject("Hand").transform;
        shou.position = new Vector3(5, 0, 0);
        var cup = new GameObject("Cup");
        var thief = Kit.Make<Xiaotou>("Xiaotou", "ani", ani.gameObject, "chaung", chuang, "shou", shou, "jiangbei", cup);
        var trans = new List<float>();
        float t0 = Time.time;
        for (int i = 0; i < 1300; i++)
        {
            EngineHost.Step();
            if (ani.GetBool("trans")) trans.Add(Time.time - t0);
        }
        Assert.Equal(2, trans.Count);
        Assert.InRange(trans[0], 14.99f, 15.03f);
        Assert.InRange(trans[1] - trans[0], 9.98f, 10.02f);
        Assert.Equal(0f, ani.speed);

        Xiaotou.Instance.StartCoroutine(Xiaotou.Instance.OnXiaoTouShow());
        EngineHost.Run(1.1f);
        Assert.Equal(1f, ani.speed);
        Assert.True(ani.GetCurrentAnimatorStateInfo(0).IsName("kai"));
        thief.SendMessage("OnXiaoTou", "");
        thief.SendMessage("OnXiaoTouJiangbei", "");
        Assert.Same(shou, chuang.transform.parent);
        Assert.True(new Vector3(1, 2, 3) == chuang.transform.position);
        Assert.True(shou.position == cup.transform.position);
        EngineHost.Run(0.6f);
        Assert.False(chuang.activeSelf);
        Assert.True(cup.activeSelf);
        EngineHost.Run(0.7f);
        Assert.False(cup.activeSelf);
        Xiaotou.Instance.StartCoroutine(Xiaotou.Instance.OnXiaoTouShow());
        EngineHost.Run(1.1f);
        Assert.True(ani.GetCurrentAnimatorStateInfo(0).IsName("tou2"));
    }

    static Transform Point(float z)
    {
        var t = new GameObject("Point").transform;
        t.position = new Vector3(0, 0, z);
        return t;
    }

    // J22: the bomb follows the first path, looks ("kan"), runs the second path ("pao") and is hidden.
    [Fact]
    public void Path1MovesTheBombAlongBothPathsAndHidesIt()
    {
        TestGame.Boot();
        var path = Kit.Make<Path1>("Path1", "paths", new[] { Point(0), Point(12) }, "paths2", new[] { Point(12), Point(67) });
        var bomb = new GameObject("Bomb");
        var model = new GameObject("Model");
        model.transform.parent = bomb.transform;
        Animation anim = Kit.Clips(model, 1, WrapMode.Loop, "kan", "pao");
        EngineHost.Step();
        Path1.Instance.OnZhadanMove(bomb);
        EngineHost.Run(1.9f);
        Assert.False(anim.isPlaying);
        EngineHost.Run(0.2f);
        Assert.True(anim.IsPlaying("kan"));
        Assert.True(bomb.transform.position == new Vector3(0, 0, 12));
        EngineHost.Run(0.5f);
        Assert.True(anim.IsPlaying("pao"));
        EngineHost.Run(1f);
        Assert.True(bomb.transform.position == new Vector3(0, 0, 67));
        Assert.True(bomb.activeSelf);
        EngineHost.Run(1.1f);
        Assert.False(bomb.activeSelf);
    }

    // J22: role 3 wears the hat by a material swap, others by the hat object; hidden on enable and disable.
    [Theory]
    [InlineData(3)]
    [InlineData(1)]
    public void HatShowsByRoleAndHidesOnEnableAndDisable(int role)
    {
        TestGame.Boot();
        CurPlayerData.Instance.curRoleUid = (uint)role;
        var hat = new GameObject("Hat");
        var skin = new GameObject("Dengdeng").AddComponent<SkinnedMeshRenderer>();
        Material plain = Mat("plain"), withHat = Mat("hat");
        var mgr = Kit.Make<HatManager>("HatManager", "Hat", hat, "Dengdeng_render", skin, "Dengdeng_mat", plain, "Dengdeng_mat_hat", withHat);
        bool swap = role == 3;
        Assert.Same(swap ? plain : null, skin.material);
        Assert.Equal(swap, hat.activeSelf);
        HatManager.Instance.ShowHat();
        Assert.Same(swap ? withHat : null, skin.material);
        Assert.True(hat.activeSelf);
        mgr.gameObject.SetActive(false);
        Assert.Same(swap ? plain : null, skin.material);
        Assert.Equal(swap, hat.activeSelf);
    }

    // J24: the finger shows 0.5 s after each enable; the white circle hides after 3 s.
    [Fact]
    public void SkillHintShowsTheFingerAndTheCircleHidesAfterThreeSeconds()
    {
        TestGame.Boot();
        var label = new GameObject("Label").AddComponent<Animator>();
        var finger = new GameObject("Finger");
        var hint = Kit.Make<TrainSkillMgr>("TrainSkill", "skillLable", label.gameObject, "skillFinger", finger);
        var bg = new GameObject("BG");
        var eff = new GameObject("Eff");
        bg.SetActive(false);
        eff.SetActive(false);
        var circle = Kit.Make<UISkillWhiteCiecle>("Circle", "spriteBG", bg, "spriteEff", eff);
        Assert.True(label.GetCurrentAnimatorStateInfo(0).IsName("TrainSkill"));
        Assert.True(bg.activeSelf && eff.activeSelf);
        EngineHost.Run(0.4f);
        Assert.False(finger.activeSelf);
        EngineHost.Run(0.2f);
        Assert.True(finger.activeSelf);
        hint.gameObject.SetActive(false);
        hint.gameObject.SetActive(true);
        Assert.False(finger.activeSelf);
        EngineHost.Run(0.3f);
        hint.gameObject.SetActive(false);
        EngineHost.Run(0.5f);
        Assert.False(finger.activeSelf);

        EngineHost.Run(1.5f);
        Assert.True(bg.activeSelf);
        EngineHost.Run(0.2f);
        Assert.False(bg.activeSelf || eff.activeSelf);
        circle.gameObject.SetActive(false);
        circle.gameObject.SetActive(true);
        Assert.True(bg.activeSelf && eff.activeSelf);
    }

    // J24: segments light by rounding (half to even) and are never switched off.
    [Fact]
    public void ProgressLightsSegmentsByRounding()
    {
        TestGame.Boot();
        UISprite[] segs = Enumerable.Range(0, 5).Select(i => new GameObject("Seg" + i).AddComponent<UISprite>()).ToArray();
        foreach (UISprite s in segs) s.gameObject.SetActive(false);
        var bar = Kit.Make<BelteLor_UIProgress>("Progress", "progressArr", segs);
        int[] lit = new[] { 0.5f, 0.7f, 0.1f, 1f }.Select(v => { bar.progressValue = v; return segs.Count(s => s.gameObject.activeSelf); }).ToArray();
        Assert.Equal(new[] { 2, 4, 4, 5 }, lit);
    }

    // J24: smoke once an active object reaches y 0; disabling hides it, enabling rearms it.
    [Fact]
    public void AttackDingSmokesOnceAnActiveObjectLands()
    {
        TestGame.Boot();
        var a = new GameObject("A");
        a.transform.localPosition = new Vector3(0, 5, 0);
        var b = new GameObject("B");
        b.SetActive(false);
        var smoke = new GameObject("Smoke").AddComponent<ParticleSystem>().gameObject;
        smoke.SetActive(false);
        var ding = Kit.Make<BelteLor_AttackDing>("Ding", "objs", new[] { a, b }, "smoke", smoke.GetComponent<ParticleSystem>());
        EngineHost.Step();
        Assert.False(smoke.activeSelf);
        a.transform.localPosition = Vector3.zero;
        EngineHost.Step();
        Assert.True(smoke.activeSelf);
        ding.gameObject.SetActive(false);
        Assert.False(smoke.activeSelf);
        ding.gameObject.SetActive(true);
        EngineHost.Step();
        Assert.True(smoke.activeSelf);
        smoke.SetActive(false);
        EngineHost.Step();
        Assert.False(smoke.activeSelf);
    }

    // J24: icons by item type from the prop, role and pet tables; the pop's size and the tip.
    [Fact]
    public void PackItemShowsIconsFromTheTablesAndSizesByTip()
    {
        TestGame.Boot();
        UISprite pop = new GameObject("Pop").AddComponent<UISprite>(), icon = new GameObject("Icon").AddComponent<UISprite>();
        UISprite tip = new GameObject("Tip").AddComponent<UISprite>();
        UILabel num = new GameObject("Num").AddComponent<UILabel>();
        var item = Kit.Make<BelteLor_PackItem>("PackItem", "pop", pop, "icon", icon, "num", num, "tip", tip);
        item.OnShow(BaseItem.Create(ItemType.Prop, 1, 500));
        Assert.Equal(new object[] { "CoinIcon", 100, "x500", 126, 133, false },
            new object[] { icon.spriteName, icon.width, num.text, pop.width, pop.height, tip.gameObject.activeSelf });
        item.OnShow(BaseItem.Create(ItemType.Prop, 10001, 1));
        Assert.Equal("Prop_DoubleGold", icon.spriteName);
        Assert.Equal(73, icon.width);
        pop.SetDimensions(200, 200);
        item.OnShow(BaseItem.Create(ItemType.RoleData, 3, 1), true);
        Assert.Equal("Role_3", icon.spriteName);
        Assert.True(item.transform.localScale == Vector3.one * 1.4f);
        Assert.True(tip.gameObject.activeSelf);
        Assert.Equal(200, pop.width);
        item.OnShow(BaseItem.Create(ItemType.Pet, 2, 3));
        Assert.Equal(new object[] { "Pet_Icon_2", "x3", 126, false }, new object[] { icon.spriteName, num.text, pop.width, tip.gameObject.activeSelf });
    }
}
