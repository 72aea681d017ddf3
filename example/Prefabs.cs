/*
 * Builds in code the UI prefabs the game later loads or the host instantiates, with just the child
 * objects, serialized fields and button hooks their scripts read. Each builder makes an asset root
 * with Root, hangs named children under it with Child, writes the scripts' fields through SetField
 * and hooks clicks with Button, which names a handler on the script. The Register methods store
 * their roots with EngineHost under "UI/" plus the dialog id, and Host.Start calls RegisterAll
 * before it creates Global. The public Build methods only return their roots.
 */
using UnityEngine;

/// <summary>
/// The prefabs the game loads through Resources ("UI/<id>" dialogs and windows), built in code with just
/// the objects and fields their scripts use.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// Each Register method adds its own separate set of "UI/" paths, so their order among
    /// themselves doesn't matter.
    /// </summary>
    public static void RegisterAll()
    {
        RegisterGift();
        RegisterShop();
        RegisterRevive();
        RegisterPlatform();
    }

    // Makes a prefab asset root: children are parented under it before their scripts are added.
    public static GameObject Root(string name)
    {
        return EngineHost.CreatePrefab(name);
    }

    /// <summary>
    /// The new child is active and holds only a Transform; callers add whatever components they
    /// need.
    /// </summary>
    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// Shorthand for a child holding one component, returned so it can go straight into SetField,
    /// as in Child&lt;UILabel&gt;(award, "Label").
    /// </summary>
    public static T Child<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    // Sets a script's serialized field, public or private, as the inspector would.
    public static void SetField(Component script, string field, object value)
    {
        // Each step looks at one class only (DeclaredOnly), so walking BaseType up to object is
        // what finds a private field declared in a base class; for a field declared on the
        // script's parent class, the match comes on the second step.
        for (System.Type t = script.GetType(); t != null; t = t.BaseType)
        {
            System.Reflection.FieldInfo f = t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (f != null)
            {
                // SetValue throws an ArgumentException when the value's type doesn't fit the
                // field, e.g. a UILabel given to a UISprite field.
                f.SetValue(script, value);
                return;
            }
        }
        // A field name that no class in the chain declares stops the whole registration here
        // instead of leaving a null field to be found at runtime.
        throw new System.MissingFieldException(script.GetType().Name, field);
    }

    // A button whose click calls the target's method, hooked as in the inspector (Instantiate re-points it).
    public static GameObject Button(GameObject parent, string name, MonoBehaviour target, string method)
    {
        UIButton button = Child<UIButton>(parent, name);
        button.onClick.Add(new EventDelegate(target, method));
        // Returns the GameObject rather than the UIButton, so callers can hide it or store it in
        // GameObject fields, as BuildMainUIGift and BuildLessJewelDlg do.
        return button.gameObject;
    }

    #region Gift packs
    /// <summary>
    /// Registers the pack node dialog, four single-pack dialogs, the award list and the select
    /// dialog.
    /// </summary>
    static void RegisterGift()
    {
        // The pack node dialog holds one sub dialog per pack kind; it shows the one matching each pack.
        GameObject node = Root(UIDlgId.NodePackDlg.ToString());
        node.AddComponent<UINewDlg>();
        // SubPack and SubPackRole are each built once and shared by two pack types below: Purchase
        // and DoubleGold show the same plain sub pack, and Role and RoleSingle show the same role
        // one.
        BelteLor_SubPack plain = GiftSubPack<BelteLor_SubPack>(Child(node, "SubPack"));
        // role is typed as the base class, but GiftSubPack checks the runtime type, so this sub
        // pack still gets its Animator.
        BelteLor_SubPack role = GiftSubPack<Beltelor_SubPackRole>(Child(node, "SubPackRole"));
        // Local helper that pairs a pack type with the sub dialog that shows it.
        BelteLor_PackSubDlgPair Pair(PackType type, BelteLor_SubPack dlg) => new BelteLor_PackSubDlgPair { type = type, dlg = dlg };
        // Eight pairs over six sub pack objects; the Free, Prop, Pet and Time sub packs are built
        // inline, each under its own child of the node.
        SetField(node.AddComponent<BelteLor_NodePackdlg>(), "subPacks", new[] {
            Pair(PackType.Free, GiftSubPack<Beltelor_SubPackFree>(Child(node, "SubPackFree"))),
            Pair(PackType.Prop, GiftSubPack<Beltelor_SubPackProp>(Child(node, "SubPackProp"))),
            Pair(PackType.Role, role), Pair(PackType.RoleSingle, role),
            Pair(PackType.Purchase, plain), Pair(PackType.DoubleGold, plain),
            Pair(PackType.Pet, GiftSubPack<Beltelor_SubPackPet>(Child(node, "SubPackPet"))),
            Pair(PackType.Time, GiftSubPack<Beltelor_SubPackTime>(Child(node, "SubPackTime"))) });
        // Concatenating the enum gives its name, so the path is "UI/" followed by the same name as
        // the root.
        EngineHost.RegisterPrefab("UI/" + UIDlgId.NodePackDlg, node);

        // Each of these dialogs carries its pack script on its root, not on a child as in the node
        // dialog; no such dialog is built for the prop or plain packs.
        GiftDlg<Beltelor_SubPackFree>(UIDlgId.FreePackDlg);
        GiftDlg<Beltelor_SubPackRole>(UIDlgId.RolePackDlg);
        GiftDlg<Beltelor_SubPackPet>(UIDlgId.PetPackDlg);
        GiftDlg<Beltelor_SubPackTime>(UIDlgId.TimePackDlg);

        GameObject award = Root(UIDlgId.AwardInfoListDlg.ToString());
        AwardInfoListDlg list = award.AddComponent<AwardInfoListDlg>();
        SetField(list, "label", Child<UILabel>(award, "Label"));
        // HandOnClose takes the stored close action, clears it, hides the dialog and only then
        // runs the action, so a second click has nothing left to run.
        Button(award, "CloseBtn", list, "HandOnClose");
        EngineHost.RegisterPrefab("UI/" + UIDlgId.AwardInfoListDlg, award);

        // The select dialog has one label plus an ok button and a cancel button, each calling its
        // own handler on SelectDlg.
        GameObject select = Root(UIDlgId.Select.ToString());
        SelectDlg ask = select.AddComponent<SelectDlg>();
        SetField(ask, "label", Child<UILabel>(select, "Label"));
        Button(select, "OkBtn", ask, "handleOnOk");
        Button(select, "CancelBtn", ask, "handleOnCancel");
        EngineHost.RegisterPrefab("UI/" + UIDlgId.Select, select);
    }

    // A pack dialog of its own (UIDlgMount's param is its close action).
    static void GiftDlg<T>(UIDlgId id) where T : BelteLor_SubPack
    {
        GameObject root = Root(id.ToString());
        root.AddComponent<UINewDlg>();
        // The pack's labels and buttons hang straight under the dialog root.
        GiftSubPack<T>(root);
        EngineHost.RegisterPrefab("UI/" + id, root);
    }

    // A pack popup: its labels and buy and close buttons; role and pet packs have an Animator, free and
    // time packs item slots, the time pack its explanation.
    static T GiftSubPack<T>(GameObject go) where T : BelteLor_SubPack
    {
        // The script is added before its children because Button needs it as the click target.
        T pack = go.AddComponent<T>();
        // Every pack kind gets all five labels, each as a child named like its field, e.g.
        // "Timelabel"; SetField throws if a pack class and its bases don't declare one of them.
        foreach (string field in new[] { "title", "scaleInfo", "primeInfo", "btnLabel", "Timelabel" })
            SetField(pack, field, Child<UILabel>(go, field));
        Button(go, "BuyBtn", pack, "handleOnBuy");
        Button(go, "CloseBtn", pack, "HandleOnClose");
        // These are runtime type checks, so a pack passed in under a base type still gets its
        // extras; a plain or prop pack gets none of them.
        if (pack is Beltelor_SubPackRole || pack is Beltelor_SubPackPet)
            SetField(pack, "animator", Child<Animator>(go, "Model"));
        // Free and time packs get exactly three slots, Item0 to Item2, set as one
        // BelteLor_PackItem array.
        if (pack is Beltelor_SubPackFree || pack is Beltelor_SubPackTime)
            SetField(pack, "items", new[] { GiftPackItem(go, "Item0"), GiftPackItem(go, "Item1"), GiftPackItem(go, "Item2") });
        if (pack is Beltelor_SubPackTime)
        {
            // The explanation label starts inactive, while its sprite stays active.
            UILabel explain = Child<UILabel>(go, "Explain");
            explain.gameObject.SetActive(false);
            SetField(pack, "explainLabel", explain);
            SetField(pack, "explainSprite", Child<UISprite>(go, "ExplainSprite"));
        }
        return pack;
    }

    static BelteLor_PackItem GiftPackItem(GameObject parent, string name)
    {
        // Each slot is its own child holding the item script and four parts: the pop, icon and tip
        // sprites and the count label.
        GameObject go = Child(parent, name);
        BelteLor_PackItem item = go.AddComponent<BelteLor_PackItem>();
        SetField(item, "pop", Child<UISprite>(go, "Pop"));
        SetField(item, "icon", Child<UISprite>(go, "Icon"));
        SetField(item, "num", Child<UILabel>(go, "Num"));
        SetField(item, "tip", Child<UISprite>(go, "Tip"));
        return item;
    }

    /// <summary>The main menu's gift buttons (the host instantiates it): role, pet and time, hidden until chosen.</summary>
    public static GameObject BuildMainUIGift()
    {
        // This root is not registered; it is returned for the host to instantiate.
        GameObject root = Root("MainUIGift");
        MainUIGift gift = root.AddComponent<MainUIGift>();
        string[] handlers = { "HandeOnShowRolePack", "HandeOnShowPetPack", "HandeOnShowTimePack" };
        string[] fields = { "roleGiftBtn", "petGiftBtn", "timeGiftBtn" };
        // fields and handlers are matched by index, so roleGiftBtn calls HandeOnShowRolePack, and
        // so on; each button object is stored in the field it is named after.
        for (int i = 0; i < fields.Length; i++)
        {
            GameObject btn = Button(root, fields[i], gift, handlers[i]);
            btn.SetActive(false);
            SetField(gift, fields[i], btn);
        }
        return root;
    }
    #endregion

    #region Shop and pay
    /// <summary>
    /// Registers an empty Home root and the store window; the store content is a separate prefab
    /// root that the window reaches only through its field.
    /// </summary>
    static void RegisterShop()
    {
        // Home holds no script and no children.
        EngineHost.RegisterPrefab("UI/Home", Root("Home"));

        // The list a tab clones: a clipped scroll view and the two row templates it copies.
        GameObject content = Root("BelteLor_StoreContent");
        GameObject view = Child(content, "ScrollView");
        // NGUI reads baseClipRegion as center x, center y, width and height, so this clips to a
        // 640 by 400 area centered on the panel.
        view.AddComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 640f, 400f);
        BelteLor_StoreContent list = content.AddComponent<BelteLor_StoreContent>();
        SetField(list, "scrollView", view.AddComponent<UIScrollView>());
        // Both row templates are children of the content root; each has the shared row parts from
        // ShopRow plus one extra label.
        BelteLor_StorePropContent propRow = ShopRow<BelteLor_StorePropContent>(content, "PropRow");
        SetField(propRow, "propExplain", Child<UILabel>(propRow.gameObject, "Explain"));
        BelteLor_StoreShopContent shopRow = ShopRow<BelteLor_StoreShopContent>(content, "ShopRow");
        SetField(shopRow, "desLabel", Child<UILabel>(shopRow.gameObject, "Desc"));
        // The content's two template fields point at its own two rows.
        SetField(list, "propPrefab", propRow);
        SetField(list, "shopPrefab", shopRow);

        GameObject window = Root("StoreWindow");
        GameObject propBtn = Child(window, "PropBtn");
        GameObject storeBtn = Child(window, "StoreBtn");
        // The button objects exist before the window script, but their UIButtons are added after
        // it, because each click delegate needs the script as its target.
        BelteLor_StoreWindow store = window.AddComponent<BelteLor_StoreWindow>();
        SetField(store, "beltelor_StoreContent", list);
        SetField(store, "propBtn", propBtn);
        SetField(store, "storeBtn", storeBtn);
        propBtn.AddComponent<UIButton>().onClick.Add(new EventDelegate(store, "PropBtnHander"));
        storeBtn.AddComponent<UIButton>().onClick.Add(new EventDelegate(store, "StoreBtnHander"));
        EngineHost.RegisterPrefab("UI/StoreWindow", window);
    }

    // A shop row with the labels, sprites and buy button BelteLor_ShopItem shows.
    static T ShopRow<T>(GameObject parent, string name) where T : BelteLor_ShopItem
    {
        GameObject go = Child(parent, name);
        // The buy button is a child of the row, made before the row script; it gets a sprite, a
        // collider and a UIButton below.
        GameObject buy = Child(go, "BuyBtn");
        T row = go.AddComponent<T>();
        SetField(row, "priceIcon", Child<UISprite>(go, "PriceIcon"));
        SetField(row, "price", Child<UILabel>(go, "Price"));
        SetField(row, "propIcon", Child<UISprite>(go, "Icon"));
        SetField(row, "propBg", Child<UISprite>(go, "Bg"));
        SetField(row, "oldPrice", Child<UILabel>(go, "OldPrice"));
        SetField(row, "propName", Child<UILabel>(go, "Name"));
        buy.AddComponent<UISprite>();
        // NGUI delivers clicks to objects that have a collider, so without it the buy button
        // receives no taps.
        buy.AddComponent<BoxCollider>();
        UIButton btn = buy.AddComponent<UIButton>();
        btn.onClick.Add(new EventDelegate(row, "BuyBtnHander"));
        // Unlike the other builders, buyBtn holds the UIButton component, not its GameObject.
        SetField(row, "buyBtn", btn);
        return row;
    }

    #endregion

    #region Revive, less jewel, role purchase
    /// <summary>
    /// Registers the two less-jewel dialogs; the revive dialog is only built on request, by
    /// BuildReviveDlg.
    /// </summary>
    static void RegisterRevive()
    {
        // The two variants differ in which taps shorten the countdown: single, or double (MM).
        EngineHost.RegisterPrefab("UI/" + UIDlgId.JewelLessDlg, BuildLessJewelDlg(UIDlgId.JewelLessDlg.ToString(), true));
        EngineHost.RegisterPrefab("UI/" + UIDlgId.JewelLessDlgMM, BuildLessJewelDlg(UIDlgId.JewelLessDlgMM.ToString(), false));
    }

    static GameObject BuildLessJewelDlg(string name, bool singleClick)
    {
        GameObject root = Root(name);
        root.AddComponent<UINewDlg>();
        BelteLor_LessJewelDlg dlg = root.AddComponent<BelteLor_LessJewelDlg>();
        // Apart from the name, this flag is the only thing that differs between the two registered
        // variants.
        SetField(dlg, "isSingleClick", singleClick);
        SetField(dlg, "needNum", Child<UILabel>(root, "NeedNum"));
        SetField(dlg, "jewels", Child<UILabel>(root, "Jewels"));
        SetField(dlg, "leftTimeSprite", Child<UISprite>(root, "LeftTime"));
        SetField(dlg, "eventListener", Child<BoxCollider>(root, "EventListener"));
        // Get and buy both call handleOnOK, and close calls handleOnClose; the three fields hold
        // the button GameObjects.
        SetField(dlg, "getBtn", Button(root, "GetBtn", dlg, "handleOnOK"));
        SetField(dlg, "buyBtn", Button(root, "BuyBtn", dlg, "handleOnOK"));
        SetField(dlg, "closeBtn", Button(root, "CloseBtn", dlg, "handleOnClose"));
        return root;
    }

    /// <summary>The revive panel the stage shows when the role falls (the host instantiates it).</summary>
    public static GameObject BuildReviveDlg(bool singleClick)
    {
        GameObject root = Root("BelteLor_ReviveDlg");
        // BelteLor_ReviveDlg sits beside ReviveContent with none of its fields set here; the
        // fields and both buttons all go to ReviveContent.
        root.AddComponent<BelteLor_ReviveDlg>();
        ReviveContent content = root.AddComponent<ReviveContent>();
        SetField(content, "isSingleClick", singleClick);
        SetField(content, "needNum", Child<UILabel>(root, "NeedNum"));
        SetField(content, "curRevives", Child<UILabel>(root, "CurRevives"));
        SetField(content, "leftTimeSprite", Child<UISprite>(root, "LeftTime"));
        SetField(content, "eventListener", Child<BoxCollider>(root, "EventListener"));
        Button(root, "ReviveBtn", content, "HandOnRevive");
        Button(root, "AbandonBtn", content, "handleOnAbandon");
        return root;
    }

    /// <summary>The role purchase prompt of the role list (the host instantiates it and calls OnShow).</summary>
    public static GameObject BuildBuyTip()
    {
        GameObject root = Root("BuyTip");
        BuyTip tip = root.AddComponent<BuyTip>();
        // Everything visible hangs under "Panel", whose tweener calls TweenerFinish when it
        // finishes; the icon, the label and both buttons are its children.
        UITweener tween = Child<UITweener>(root, "Panel");
        tween.onFinished.Add(new EventDelegate(tip, "TweenerFinish"));
        SetField(tip, "tweenerIn", tween);
        SetField(tip, "icon", Child<UISprite>(tween.gameObject, "Icon"));
        SetField(tip, "label", Child<UILabel>(tween.gameObject, "Label"));
        GameObject buy = Button(tween.gameObject, "BuyBtn", tip, "HandOnBuy");
        // btnLabel is the label inside the buy button, not a sibling of it.
        SetField(tip, "btnLabel", Child<UILabel>(buy, "Label"));
        Button(tween.gameObject, "CloseBtn", tip, "HandOnClose");
        return root;
    }
    #endregion

    #region Platform dialogs
    static void RegisterPlatform()
    {
        // The notice dialog gets only its script and two labels, with no UINewDlg beside it.
        GameObject notice = Root(UIDlgId.NoticeDlg.ToString());
        UILabel title = Child<UILabel>(notice, "Title");
        UILabel content = Child<UILabel>(notice, "Content");
        UINoticeDlg noticeDlg = notice.AddComponent<UINoticeDlg>();
        SetField(noticeDlg, "title", title);
        SetField(noticeDlg, "content", content);
        EngineHost.RegisterPrefab("UI/" + UIDlgId.NoticeDlg, notice);

        // BelteLor_ExitDlg reads its param from the UINewDlg beside it.
        GameObject exit = Root(UIDlgId.ExitDlg.ToString());
        exit.AddComponent<UINewDlg>();
        BelteLor_ExitDlg exitDlg = exit.AddComponent<BelteLor_ExitDlg>();
        Button(exit, "OkBtn", exitDlg, "handleOnOk");
        Button(exit, "CancelBtn", exitDlg, "handleOnCancle");
        EngineHost.RegisterPrefab("UI/" + UIDlgId.ExitDlg, exit);
    }

    /// <summary>The music and effect switches (the host instantiates it).</summary>
    public static GameObject BuildMusicDlg()
    {
        // Two toggles, each calling its own handler on the dialog when it changes, and both stored
        // in the dialog's fields.
        GameObject root = Root("MusicDlg");
        UIToggle music = Child<UIToggle>(root, "Music");
        UIToggle eff = Child<UIToggle>(root, "Effect");
        BelteLor_MusicDlg dlg = root.AddComponent<BelteLor_MusicDlg>();
        music.onChange.Add(new EventDelegate(dlg, "handOnMusic"));
        eff.onChange.Add(new EventDelegate(dlg, "handOnEff"));
        SetField(dlg, "music", music);
        SetField(dlg, "eff", eff);
        return root;
    }

    /// <summary>The about text (the host instantiates it).</summary>
    public static GameObject BuildAboutDlg()
    {
        GameObject root = Root("AboutDlg");
        UILabel label = Child<UILabel>(root, "Label");
        // The about script's label field gets the one child label.
        SetField(root.AddComponent<BelteLor_AboutDlg>(), "label", label);
        return root;
    }

    /// <summary>The notice button: its Container shows when the channel has a notice.</summary>
    public static GameObject BuildBtnNotice()
    {
        GameObject root = Root("BtnNotice");
        GameObject container = Child(root, "Container");
        // The notice container starts hidden; the share container below is left active.
        container.SetActive(false);
        UIBtnNotice btn = root.AddComponent<UIBtnNotice>();
        SetField(btn, "Container", container);
        Button(container, "Btn", btn, "HandlerBtnShowNotice");
        return root;
    }

    /// <summary>The share button: its Container shows when the cloud config turns WeChat sharing on.</summary>
    public static GameObject BuildBtnShare()
    {
        GameObject root = Root("BtnShare");
        GameObject container = Child(root, "Container");
        UIBtnShare btn = root.AddComponent<UIBtnShare>();
        SetField(btn, "Container", container);
        Button(container, "Btn", btn, "HandlerBtnShare");
        return root;
    }

    /// <summary>The endless result's name and rank labels.</summary>
    public static GameObject BuildEndlessResult()
    {
        // Not registered; the script's name and rank fields get the two labels.
        GameObject root = Root("EndlessResult");
        UILabel name = Child<UILabel>(root, "Name");
        UILabel rank = Child<UILabel>(root, "Rank");
        EndlessResult result = root.AddComponent<EndlessResult>();
        SetField(result, "name", name);
        SetField(result, "rank", rank);
        return root;
    }
    #endregion
}
