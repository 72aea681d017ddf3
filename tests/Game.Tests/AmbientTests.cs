/*
 * Tests the ambient scene scripts on the stub engine. Each test boots the game, builds the objects
 * a script needs, then steps or runs the host clock and checks positions, clips, activation and
 * materials at chosen times. Timings are cumulative within a test, so moving an earlier Run
 * changes what every later assertion sees.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AmbientTests
{
    /// <summary>
    /// The tests compare these instances by reference against what renderers end up holding.
    /// </summary>
    static Material Mat(string name) { return new Material(Shader.Find(name)); }

    // Butterfly One flies to its point in an arc and back, turning; Three only gets materials.
    [Fact]
    public void ButterflyFlies()
    {
        TestGame.Boot();
        var target = new GameObject("Target") { transform = { position = new Vector3(10, 0, 0) } };
        GameObject fly = new GameObject(), still = new GameObject();
        SkinnedMeshRenderer skin = new GameObject().AddComponent<SkinnedMeshRenderer>(), skin3 = new GameObject().AddComponent<SkinnedMeshRenderer>();
        var mats = new[] { Mat("a"), Mat("b") };
        Kit.Make<Butterfly>("One", "targetTrans", target.transform, "butterfly", fly, "meshRenders", new[] { skin }, "mat", mats, "timeScale", 2f);
        Kit.Make<Butterfly>("Three", "type", Butterfly.ButterflyType.Three, "butterfly", still, "meshRenders", new[] { skin3 }, "mat", mats);
        Renderer marker = target.AddComponent<MeshRenderer>();
        Collider box = target.AddComponent<BoxCollider>();
        EngineHost.Step();
        // One step must already hide the target's renderer and collider and give both skinned
        // meshes one of the two materials.
        Assert.False(marker.enabled || box.enabled);
        Assert.True(mats.Contains(skin.material) && mats.Contains(skin3.material));
        EngineHost.Run(0.24f);
        // About a quarter second in, the arc has lifted the butterfly above y 1 on its way to x
        // 10.
        Assert.True(fly.transform.position.y > 1);
        EngineHost.Run(0.24f);
        // By 0.48 s in all it is within 0.5 of the target and has turned round to a yaw of 180
        // degrees.
        Assert.True(Vector3.Distance(fly.transform.position, target.transform.position) < 0.5f && Mathf.Abs(fly.transform.eulerAngles.y - 180) < 1);
        EngineHost.Run(0.5f);
        // After another 0.5 s it is back within 2 of the origin with its starting rotation, while
        // type Three never moved.
        Assert.True(fly.transform.position.magnitude < 2 && Quaternion.Angle(fly.transform.rotation, Quaternion.identity) < 1);
        Assert.Equal(Vector3.zero, still.transform.position);
    }

    // Fish and worms pick clips, move only swimming/walking, turn at their bounds.
    [Fact]
    public void FishAndWorm()
    {
        TestGame.Boot();
        Animation fish = Kit.Clips(Kit.Make<FishControl>("Fish").gameObject, 1, WrapMode.Once, "Swam", "Jump");
        Animation worm = Kit.Clips(Kit.Make<WormControl>("Worm").gameObject, 1, WrapMode.Once, "Walk", "Idle");
        var seen = new HashSet<string>();
        float fishFar = 0, wormFar = 0;
        // 1500 steps give both scripts time to cycle through all four clips and reach their
        // turning bounds.
        for (int i = 0; i < 1500; i++)
        {
            Vector3 f = fish.transform.localPosition, w = worm.transform.localPosition;
            bool jump = fish.IsPlaying("Jump"), idle = worm.IsPlaying("Idle");
            EngineHost.Step();
            // Position is compared only when the still clip played both before and after the step,
            // so a clip change within a step does not fail the test.
            if (jump && fish.IsPlaying("Jump")) Assert.Equal(f, fish.transform.localPosition);
            if (idle && worm.IsPlaying("Idle")) Assert.Equal(w, worm.transform.localPosition);
            seen.UnionWith(new[] { "Swam", "Jump", "Walk", "Idle" }.Where(c => fish.IsPlaying(c) || worm.IsPlaying(c)));
            fishFar = Mathf.Max(fishFar, Mathf.Abs(fish.transform.localPosition.z));
            wormFar = Mathf.Max(wormFar, worm.transform.localPosition.magnitude);
        }
        Assert.Equal(4, seen.Count);
        // Fish turn at about 80 along z and worms at about 20 from the origin; the ranges allow a
        // small overshoot.
        Assert.InRange(fishFar, 80f, 80.5f);
        Assert.InRange(wormFar, 19.8f, 20.3f);
    }

    // The lantern rises near the role, idles at the top, rises again later.
    [Fact]
    public void LanternRises()
    {
        TestGame.Boot();
        Transform role = new GameObject("Role").AddComponent<SimDriving>().transform;
        var lamp = new GameObject();
        Animation anim = Kit.Clips(new GameObject(), 1, WrapMode.Loop, "Pull", "Idle");
        Kit.Make<Lantern>("Lantern", "lanternObj", lamp, "anim", anim, "lanternHeight", 6f, "upSpeed", 2f).transform.position = new Vector3(0, 0, 50);
        EngineHost.Step();
        // With the role at the origin, 50 from the lantern, nothing plays yet.
        Assert.False(anim.isPlaying);
        for (int i = 0; i < 2; i++)
        {
            // At z 40 the role is 10 from the lantern, close enough to start Pull.
            role.position = new Vector3(0, 0, 40);
            EngineHost.Step();
            Assert.True(anim.IsPlaying("Pull"));
            // Checked to one decimal place.
            Assert.Equal(4, lamp.transform.position.y, 1);
            role.position = Vector3.zero;
            // Moving the role away does not stop the rise: from y 4 at upSpeed 2, 1.1 s passes
            // height 6, where Idle plays. The second pass checks that it rises again.
            EngineHost.Run(1.1f);
            Assert.True(anim.IsPlaying("Idle") && lamp.transform.position.y >= 6);
        }
    }

    // Lotus and eraser answer only the driver (smoke at the eraser); traps at half speed.
    [Fact]
    public void LotusEraserTraps()
    {
        TestGame.Boot();
        Animation petals = Kit.Clips(new GameObject(), 1, WrapMode.Once, "Open");
        var lotus = Kit.Make<Lotus>("Lotus", "ani", petals);
        Animation wipe = Kit.Clips(new GameObject(), 1, WrapMode.Once, "Take 001");
        var trigger = Kit.Make<BlackBoardEraserTrigger>("EraserTrigger", "ani", wipe);
        var eraser = Kit.Make<BlackBoardEraser>("Eraser", "Smoke", EngineHost.CreatePrefab("Smoke")).transform;
        eraser.position = new Vector3(3, 2, 1);
        // Touches passing 0 must trigger nothing; the plain touches then play both clips and spawn
        // one Smoke clone.
        Kit.Touch(lotus, 0);
        Kit.Touch(trigger, 0);
        Assert.False(petals.isPlaying || wipe.isPlaying || eraser.childCount > 0);
        Kit.Touch(lotus);
        Kit.Touch(trigger);
        Assert.True(petals.IsPlaying("Open") && wipe.IsPlaying("Take 001"));
        // The clone is the eraser's first child and sits at the eraser's position (3, 2, 1).
        Assert.True(eraser.GetChild(0).name == "Smoke(Clone)" && eraser.GetChild(0).position == eraser.position);

        Animation trap = Kit.Clips(new GameObject(), 1, WrapMode.Loop, "Take 001");
        Kit.Make<Traps>(trap.gameObject);
        EngineHost.Step();
        // Traps plays its looping clip at half speed.
        Assert.Equal(0.5f, trap["Take 001"].speed);
    }

    // While paused the clip runs on real time, by its wrap mode.
    [Theory]
    [InlineData(WrapMode.Loop, 0.28f, true)]
    [InlineData(WrapMode.PingPong, 0.72f, true)]
    [InlineData(WrapMode.ClampForever, 1.39f, true)]
    [InlineData(WrapMode.Once, 0f, false)]
    [InlineData(WrapMode.Default, 0f, false)]
    public void IgnoreTimeScale(WrapMode mode, float at, bool playing)
    {
        TestGame.Boot();
        // Scaled time is frozen, so any clip progress must come from real time.
        Time.timeScale = 0;
        Animation anim = Kit.Clips(new GameObject(), 0.9f, mode, "Show");
        Kit.Make<IgnoreTime>(anim.gameObject, "clipName", "Show");
        EngineHost.Run(1.25f, 0.25f);
        // Compared to two decimal places; Once and Default end at 0 and stop playing.
        Assert.Equal(at, anim["Show"].normalizedTime, 2);
        Assert.Equal(playing, anim.IsPlaying("Show"));
    }

    // Trans at 15 s then every 10 s; the show; the hand's pick-ups hidden later.
    [Fact]
    public void XiaotouThief()
    {
        TestGame.Boot();
        var ani = new GameObject().AddComponent<Animator>();
        var chuang = new GameObject("Chuang") { transform = { position = new Vector3(1, 2, 3) } };
        var shou = new GameObject("Hand") { transform = { position = new Vector3(5, 0, 0) } }.transform;
        var cup = new GameObject();
        var thief = Kit.Make<Xiaotou>("Xiaotou", "ani", ani.gameObject, "chaung", chuang, "shou", shou, "jiangbei", cup);
        var trans = new List<float>();
        float t0 = Time.time;
        // Trans is recorded on each step it is set; it must be set exactly twice, at about 15 s
        // and 25 s, and the animator's speed ends at 0.
        for (int i = 0; i < 1300; i++)
        {
            EngineHost.Step();
            if (ani.GetBool("trans")) trans.Add(Time.time - t0);
        }
        Assert.Equal((2, 15f, 25f, 0f), (trans.Count, Mathf.Round(trans[0]), Mathf.Round(trans[1]), ani.speed));

        // Starting the show and running 1.1 s sets speed back to 1 in state kai.
        Xiaotou.Instance.StartCoroutine(Xiaotou.Instance.OnXiaoTouShow());
        EngineHost.Run(1.1f);
        Assert.True(ani.speed == 1 && ani.GetCurrentAnimatorStateInfo(0).IsName("kai"));
        // The two messages parent the window to the hand without moving it from (1, 2, 3) and put
        // the cup at the hand.
        thief.SendMessage("OnXiaoTou", "");
        thief.SendMessage("OnXiaoTouJiangbei", "");
        Assert.True(chuang.transform.parent == shou && chuang.transform.position == new Vector3(1, 2, 3) && cup.transform.position == shou.position);
        // 0.6 s later the window is hidden but the cup still shows; 0.7 s more hides the cup too.
        EngineHost.Run(0.6f);
        Assert.Equal((false, true), (chuang.activeSelf, cup.activeSelf));
        EngineHost.Run(0.7f);
        Assert.False(cup.activeSelf);
        // A second show goes to state tou2 rather than kai.
        Xiaotou.Instance.StartCoroutine(Xiaotou.Instance.OnXiaoTouShow());
        EngineHost.Run(1.1f);
        Assert.True(ani.GetCurrentAnimatorStateInfo(0).IsName("tou2"));
    }

    /// <summary>
    /// One transform per value, placed on the z axis, used as path waypoints.
    /// </summary>
    static Transform[] Points(params float[] zs)
    {
        return zs.Select(z => new GameObject("Point") { transform = { position = new Vector3(0, 0, z) } }.transform).ToArray();
    }

    // The bomb follows path 1, "kan", then path 2 with "pao", then hides.
    [Fact]
    public void Path1Bomb()
    {
        TestGame.Boot();
        Kit.Make<Path1>("Path1", "paths", Points(0, 12), "paths2", Points(12, 67));
        GameObject bomb = new GameObject(), model = new GameObject();
        model.transform.parent = bomb.transform;
        Animation anim = Kit.Clips(model, 1, WrapMode.Loop, "kan", "pao");
        EngineHost.Step();
        Path1.Instance.OnZhadanMove(bomb);
        // 2.1 s covers path 1 and leaves the bomb at z 12 playing kan. pao follows within 0.5 s,
        // the bomb reaches z 67 still shown 1 s later, and 1.1 s more hides it.
        EngineHost.Run(2.1f);
        Assert.True(anim.IsPlaying("kan") && bomb.transform.position == new Vector3(0, 0, 12));
        EngineHost.Run(0.5f);
        Assert.True(anim.IsPlaying("pao"));
        EngineHost.Run(1f);
        Assert.True(bomb.activeSelf && bomb.transform.position == new Vector3(0, 0, 67));
        EngineHost.Run(1.1f);
        Assert.False(bomb.activeSelf);
    }

    // Role 3 gets the hat material, others the hat object; hidden on enable/disable.
    [Theory]
    [InlineData(3)]
    [InlineData(1)]
    public void HatByRole(int role)
    {
        TestGame.Boot();
        // The role id picks the branch: role 3 swaps the skin's material, and other roles leave it
        // null and only toggle the hat object.
        CurPlayerData.Instance.curRoleUid = (uint)role;
        var hat = new GameObject();
        var skin = new GameObject().AddComponent<SkinnedMeshRenderer>();
        Material plain = Mat("plain"), withHat = Mat("hat");
        var mgr = Kit.Make<HatManager>("HatManager", "Hat", hat, "Dengdeng_render", skin, "Dengdeng_mat", plain, "Dengdeng_mat_hat", withHat);
        bool swap = role == 3;
        // After creation role 3 has the plain material and the hat shown, while role 1 has the hat
        // hidden.
        Assert.Equal((swap ? plain : null, swap), (skin.material, hat.activeSelf));
        // ShowHat gives role 3 the hat material and shows the hat object for both roles.
        HatManager.Instance.ShowHat();
        Assert.Equal((swap ? withHat : null, true), (skin.material, hat.activeSelf));
        // Deactivating the manager restores the state seen right after creation.
        mgr.gameObject.SetActive(false);
        Assert.Equal((swap ? plain : null, swap), (skin.material, hat.activeSelf));
    }

    // The finger shows 0.5 s after each enable; the circle hides after 3 s.
    [Fact]
    public void SkillHints()
    {
        TestGame.Boot();
        var label = new GameObject().AddComponent<Animator>();
        var finger = new GameObject();
        var hint = Kit.Make<TrainSkillMgr>("TrainSkill", "skillLable", label.gameObject, "skillFinger", finger).gameObject;
        GameObject bg = new GameObject(), eff = new GameObject();
        bg.SetActive(false);
        eff.SetActive(false);
        var circle = Kit.Make<UISkillWhiteCiecle>("Circle", "spriteBG", bg, "spriteEff", eff).gameObject;
        // Enabling puts the label in state TrainSkill and turns on both circle sprites.
        Assert.True(label.GetCurrentAnimatorStateInfo(0).IsName("TrainSkill") && bg.activeSelf && eff.activeSelf);
        // Still hidden at 0.4 s and shown by 0.6 s, which brackets the 0.5 s delay.
        EngineHost.Run(0.4f);
        Assert.False(finger.activeSelf);
        EngineHost.Run(0.2f);
        Assert.True(finger.activeSelf);
        hint.SetActive(false);
        // Toggling the hint hides the finger again and restarts its delay.
        hint.SetActive(true);
        Assert.False(finger.activeSelf);
        // At 2.9 s since the circle started its background still shows; 0.2 s more passes 3 s and
        // hides both sprites.
        EngineHost.Run(2.3f);
        Assert.True(finger.activeSelf && bg.activeSelf);
        EngineHost.Run(0.2f);
        Assert.False(bg.activeSelf || eff.activeSelf);
        circle.SetActive(false);
        // Re-enabling the circle shows its sprites again.
        circle.SetActive(true);
        Assert.True(bg.activeSelf && eff.activeSelf);
    }

    // Segments lit by rounding (half to even); a lower value switches the rest off.
    [Fact]
    public void ProgressSegments()
    {
        TestGame.Boot();
        UISprite[] segs = Enumerable.Range(0, 5).Select(i => new GameObject().AddComponent<UISprite>()).ToArray();
        foreach (UISprite s in segs) s.gameObject.SetActive(false);
        var bar = Kit.Make<BelteLor_UIProgress>("Progress", "progressArr", segs);
        // With five segments: 0.5 gives 2.5, rounded to even 2; 0.7 gives 3.5, rounded to 4; 0.1
        // gives 0.5, rounded to 0; 1 gives 5. Each lower value switches the extra segments off.
        int[] lit = new[] { 0.5f, 0.7f, 0.1f, 1f }.Select(v => { bar.progressValue = v; return segs.Count(s => s.gameObject.activeSelf); }).ToArray();
        Assert.Equal(new[] { 2, 4, 0, 5 }, lit);
    }

    // Smoke once an active object reaches y 0; disable hides it, enable rearms.
    [Fact]
    public void AttackDingSmoke()
    {
        TestGame.Boot();
        GameObject a = new GameObject(), b = new GameObject(), smoke = new GameObject();
        a.transform.localPosition = new Vector3(0, 5, 0);
        b.SetActive(false);
        smoke.SetActive(false);
        var ding = Kit.Make<BelteLor_AttackDing>("Ding", "objs", new[] { a, b }, "smoke", smoke.AddComponent<ParticleSystem>()).gameObject;
        // a starts at y 5 and b is inactive, so no smoke.
        EngineHost.Step();
        Assert.False(smoke.activeSelf);
        a.transform.localPosition = Vector3.zero;
        EngineHost.Step();
        Assert.True(smoke.activeSelf);
        // Disabling the script's object hides the smoke; after re-enabling, the next step shows it
        // again because a is still at y 0.
        ding.SetActive(false);
        Assert.False(smoke.activeSelf);
        ding.SetActive(true);
        EngineHost.Step();
        Assert.True(smoke.activeSelf);
        // Once shown, smoke hidden by hand stays hidden while nothing has rearmed it.
        smoke.SetActive(false);
        EngineHost.Step();
        Assert.False(smoke.activeSelf);
    }

    // Icons from the prop, role and pet tables; pop size and tip.
    [Fact]
    public void PackItemIcons()
    {
        TestGame.Boot();
        UISprite pop = new GameObject().AddComponent<UISprite>(), icon = new GameObject().AddComponent<UISprite>();
        GameObject tip = new GameObject("Tip");
        UILabel num = new GameObject().AddComponent<UILabel>();
        var item = Kit.Make<BelteLor_PackItem>("PackItem", "pop", pop, "icon", icon, "num", num, "tip", tip.AddComponent<UISprite>());
        // Prop 1 with count 500 shows CoinIcon at width 100, text x500, pop 126 by 133 and no tip.
        item.OnShow(BaseItem.Create(ItemType.Prop, 1, 500));
        Assert.Equal(("CoinIcon", 100, "x500", 126, 133, false), (icon.spriteName, icon.width, num.text, pop.width, pop.height, tip.activeSelf));
        item.OnShow(BaseItem.Create(ItemType.Prop, 10001, 1));
        Assert.Equal(("Prop_DoubleGold", 73), (icon.spriteName, icon.width));
        pop.SetDimensions(200, 200);
        // With true the tip shows and the pop keeps the 200 set just before, and the item is
        // scaled to 1.4.
        item.OnShow(BaseItem.Create(ItemType.RoleData, 3, 1), true);
        Assert.Equal(("Role_3", true, 200), (icon.spriteName, tip.activeSelf, pop.width));
        Assert.True(item.transform.localScale == Vector3.one * 1.4f);
        // A following pet item resets the pop to 126 and hides the tip again.
        item.OnShow(BaseItem.Create(ItemType.Pet, 2, 3));
        Assert.Equal(("Pet_Icon_2", "x3", 126, false), (icon.spriteName, num.text, pop.width, tip.activeSelf));
    }
}
