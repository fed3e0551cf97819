/*
 * Builds the whole example scene in code and hands it to the engine. Load resets the engine and
 * the three manager singletons, then creates the managers, bags, UI panels, heroes and world
 * objects. It ends with Engine.Load, which runs Awake and OnEnable, and one Engine.Frame, which
 * runs Start. The helpers share the roots list: Root adds each new object to it, and Child takes
 * an object out again once it is parented, so only top-level objects reach Engine.Load. Private
 * serialized fields are filled by reflection through Set, as a saved scene would fill them.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Cinemachine;
using TMPro;

/// <summary>
/// The one small scene, built in code and wired as a saved Unity scene would be: every job of the
/// game has its objects here. Load starts from a fresh scene each time.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Top-level objects of the scene being built. Objects made with new GameObject directly (the
    /// slot prefabs, GetPanel and Goods) never enter it, so they stay out of the scene and serve
    /// only as prefabs.
    /// </summary>
    static readonly List<GameObject> roots = new List<GameObject>();

    public static void Load()
    {
        Engine.Reset();
        roots.Clear();
        // DialogueManager.Awake keeps the first instance and destroys any later one, so a stale
        // instance left by an earlier Load would make the new manager destroy itself; the other
        // two static slots are cleared alongside it.
        GameManager.instanceGM = null;
        UIManage.instanceUI = null;
        DialogueManager.instance = null;

        var gm = Root("GameManager").AddComponent<GameManager>();
        // The AudioSource on this root is where Host's screen print reads the last clip played.
        var ui = Root("UIManage", typeof(AudioSource)).AddComponent<UIManage>();
        var dm = Root("DialogueManager").AddComponent<DialogueManager>();
        var canvas = Root("Canvas", typeof(RectTransform));

        // 背包
        var apple = NewItem("Apple", "A fresh apple.", 3, "A", true);
        // By the rule in Item.cs, the recipe FoodIDs below are built from these cookIDs: "A" is
        // the Apple alone and "AB" is the Apple and the Fish. The Potion has an empty key and
        // cannot be cooked.
        var fish = NewItem("Fish", "Caught in the lake.", 1, "B", true);
        var potion = NewItem("Potion", "Heals a little.", 2, "", false, true);
        ui.Bag = Bag(apple, fish, potion);
        ui.cookBag = Bag();
        ui.WeapomBag = Bag(NewItem("Sword", "An old sword.", 1, "", false));
        ui.ImportantBag = Bag(NewItem("Key", "Opens the gate.", 1, "", false));
        var pie = NewItem("ApplePie", "Sweet.", 0, "", false);
        pie.FoodID = "A";
        var stew = NewItem("FishStew", "Warm.", 0, "", false);
        stew.FoodID = "AB";
        ui.cookBook = Bag(pie, stew);
        // The Bag panel is the parent of the grid, the item name and text, and the Use button, so
        // hiding it hides them all.
        gm.bag = Ui("Bag", canvas);
        ui.slotGrid = Ui("Grid", gm.bag);
        Set(ui, "itemN", Ui("ItemName", gm.bag).AddComponent<TextMeshProUGUI>());
        Set(ui, "itemInfo", Ui("ItemInfo", gm.bag).AddComponent<TextMeshProUGUI>());
        ui.useButton = Ui("Use", gm.bag).AddComponent<Button>();
        ui.slotPrefab = SlotPrefab("Slot");

        // 烹饪
        gm.cookMenu = Ui("CookMenu", canvas);
        ui.CookslotGrid = Ui("CookGrid", gm.cookMenu);
        ui.CookslotGrid2 = Ui("PotGrid", gm.cookMenu);
        ui.cookSlotPrefab = SlotPrefab("CookSlot");
        ui.cookSlotPrefab2 = SlotPrefab("PotSlot");
        // The cook menu and CookUI start inactive. Engine.Wake skips inactive objects and Frame
        // skips scripts that are not live, so HideSelf gets no Awake or Start until something
        // activates CookUI.
        gm.cookMenu.SetActive(false);
        var cookUI = Ui("CookUI", canvas);
        cookUI.AddComponent<HideSelf>();
        cookUI.SetActive(false);

        gm.charaterMenu = Ui("CharacterMenu", canvas);
        gm.ButtonF = Ui("ButtonF", canvas);
        // FollowPlayer looks up the Player tag in Start. Anbo is deactivated below before the
        // first frame, so it finds Yin's Player child.
        gm.ButtonF.AddComponent<FollowPlayer>();
        Ui("Button", gm.ButtonF).AddComponent<Button>();
        var joystick = Ui("Joystick", canvas);
        joystick.AddComponent<Image>();
        gm.variableJoystick = joystick.AddComponent<VirtualJoystick>();
        ((RectTransform)joystick.transform).sizeDelta = new Vector2(200, 200);
        joystick.transform.position = new Vector3(200, 0);
        Ui("Knob", joystick).AddComponent<Image>();

        // 获取物品提示, 地名提示
        ui.获取物品UI底板 = Ui("GetItemBase", canvas);
        // Not passed through Root, so it stays outside the scene as the prefab that
        // getItemUiPrefab points at.
        var panel = new GameObject("GetPanel", typeof(RectTransform));
        var getUI = panel.AddComponent<ShowGetUI>();
        getUI.showGetText = Ui("Text", panel).AddComponent<TextMeshProUGUI>();
        getUI.showGetSelf = panel;
        // The panel refers to itself. When it is instantiated, CopyFields remaps references that
        // lead inside the original, so the clone's Self points at the clone and not at this
        // prefab.
        getUI.Self = getUI;
        Set(ui, "getItemUiPrefab", getUI);
        ui.pressClip = new AudioClip { name = "press" };
        var areaName = Ui("AreaName", canvas);
        Set(ui, "地名提示", areaName);
        Set(ui, "地名提示文字", Ui("Text", areaName).AddComponent<TextMeshProUGUI>());

        // 对话
        dm.dialogueBox = Ui("DialogueBox", canvas);
        dm.nameText = Ui("Name", dm.dialogueBox).AddComponent<TextMeshProUGUI>();
        dm.dialogueText = Ui("Text", dm.dialogueBox).AddComponent<TextMeshProUGUI>();
        dm.dialogueBox.SetActive(false);

        gm.Camera = Root("Camera").AddComponent<CinemachineVirtualCamera>();
        gm.Yin = Hero("Yin", new Vector3(0, 0));
        gm.Anbo = Hero("Anbo", new Vector3(0, 0));
        // With Anbo inactive, any lookup of the Player tag (Enemy, FollowPlayer) finds Yin's
        // child, because FindGameObjectWithTag only returns active objects.
        gm.Anbo.SetActive(false);
        gm.Camera.Follow = gm.Yin.transform;

        // 世界
        var npc = World("NPC", new Vector3(3, 0), "Untagged", typeof(Collider2D)).AddComponent<NpcDialogue>();
        npc.lines = Lines("Old Man", "Hello, traveller.", "Take this gift.");
        // After the last line, DialogueManager destroys this NPC.
        npc.isDestory = true;
        // The Gift has no PlayableDirector, so at the end of the talk DialogueNext only activates
        // it. npc2's Outro below is both activated and played.
        npc.animAfterTalk = Hidden(World("Gift", new Vector3(3, 0), "Untagged", typeof(SpriteRenderer)));
        var npc2 = World("NPC2", new Vector3(6, 0), "Untagged", typeof(Collider2D)).AddComponent<NpcDialogue>();
        npc2.lines = Lines("Fisher", "The lake is calm today.", "Come back tomorrow.");
        npc2.animBeforeTalk = Hidden(World("LeadIn", new Vector3(6, 0), "Untagged", typeof(PlayableDirector)));
        npc2.animAfterTalk = Hidden(World("Outro", new Vector3(6, 0), "Untagged", typeof(PlayableDirector)));
        var invent = World("Invent", new Vector3(0, 4), "Untagged", typeof(Collider2D), typeof(SpriteRenderer)).AddComponent<Invent>();
        invent.lines = Lines("Yin", "Something moves in the grass.");
        var invent2 = World("Invent2", new Vector3(0, 8), "Untagged", typeof(Collider2D), typeof(SpriteRenderer)).AddComponent<Invent>();
        invent2.lines = Lines("Anbo", "The bridge is broken.", "We need another way.");
        invent2.animBeforeTalk = Hidden(World("LeadIn2", new Vector3(0, 8), "Untagged", typeof(PlayableDirector)));
        // PotControl's cookUI is private, so it is set by reflection.
        Set(World("Pot", new Vector3(-3, 0), "Untagged", typeof(Collider2D)).AddComponent<PotControl>(), "cookUI", cookUI);
        var goods = new GameObject("Goods", typeof(SpriteRenderer));
        goods.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "Coin" };
        var guGu = World("GuGu", new Vector3(-3, 3), "Untagged", typeof(Collider2D), typeof(SpriteRenderer));
        guGu.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "GuGu" };
        guGu.AddComponent<GuGu>().goods = goods;
        // The enemies are parented to the area object that holds EnemyControl. SetParent keeps
        // world position, so Enemy1 at (-2,-6) under the area at (0,-6) has local (-2,0).
        var area = World("EnemyArea", new Vector3(0, -6), "Untagged", typeof(Collider2D));
        area.AddComponent<EnemyControl>();
        Child(World("Enemy1", new Vector3(-2, -6), "Untagged", typeof(Rigidbody2D)), area).AddComponent<Enemy>();
        Child(World("Enemy2", new Vector3(2, -6), "Untagged", typeof(Rigidbody2D)), area).AddComponent<Enemy>();
        // The only object tagged Water.
        World("Water", new Vector3(6, -6), "Water", typeof(Collider2D));

        // Engine.Load copies these roots into its own list and runs Awake and OnEnable on each
        // active one.
        Engine.Load(roots);
        // Start runs before the first frame.
        Engine.Frame();
    }

    /// <summary>
    /// The hero root, tagged PlayerParent, carries the movement script and the Animator. Its Player
    /// child carries the collider and sprite that other scripts find by tag, and the two weapons
    /// hang from the root.
    /// </summary>
    static GameObject Hero(string name, Vector3 position)
    {
        var hero = World(name, position, "PlayerParent", typeof(Rigidbody2D), typeof(Animator));
        var control = hero.AddComponent<playercontrol>();
        control.charaterName = name;
        control.moveSpeed = 5;
        Set(control, "aniPlayer", hero.GetComponent<Animator>());
        var player = Child(new GameObject("Player", typeof(Collider2D), typeof(SpriteRenderer)) { tag = "Player" }, hero);
        player.GetComponent<SpriteRenderer>().sprite = new Sprite { name = name + "Swim" };
        player.AddComponent<Swimming>().play = control;
        control.weapon = Weapon("Sword", hero, false);
        control.magic = Weapon("Magic", hero, true);
        return hero;
    }

    /// <summary>A weapon whose first child is its Weapon-tagged hit object, hidden until an attack.</summary>
    static weaponControl Weapon(string name, GameObject hero, bool isMagic)
    {
        // The sword's own object is tagged Weapon, and the magic one's is Untagged; both Hit
        // children are tagged Weapon.
        var weapon = Child(new GameObject(name) { tag = isMagic ? "Untagged" : "Weapon" }, hero).AddComponent<weaponControl>();
        Set(weapon, "isMagic", isMagic);
        weapon.weaponDamage = 1;
        var hit = Child(new GameObject("Hit", typeof(Collider2D)) { tag = "Weapon" }, weapon.gameObject);
        hit.AddComponent<WeaponFlash>();
        // Kept inactive, so WeaponFlash wakes only when the hit is first shown.
        hit.SetActive(false);
        return weapon;
    }

    /// <summary>A slot prefab (not in the scene): its image and count are children.</summary>
    static Slot SlotPrefab(string name)
    {
        // Not registered through Root, so it is a prefab outside the scene; its Button is added
        // with the object.
        var slot = new GameObject(name, typeof(RectTransform), typeof(Button)).AddComponent<Slot>();
        slot.slotImage = Ui("Image", slot.gameObject).AddComponent<Image>();
        slot.slotNumber = Ui("Number", slot.gameObject).AddComponent<TextMeshProUGUI>();
        return slot;
    }

    static Item NewItem(string name, string description, int held, string cookID, bool canBeCook, bool usable = false)
    {
        // The sprite takes the item's name, which is what Host's screen print shows as sprite=.
        return new Item { itemName = name, itemDescription = description, itemHeld = held, cookID = cookID, canBeCook = canBeCook, itemCanuse = usable, itemImage = new Sprite { name = name } };
    }

    static Inventory Bag(params Item[] items)
    {
        var bag = new Inventory();
        bag.itemList.AddRange(items);
        return bag;
    }

    static List<DialogueManager.DialogueContent> Lines(string who, params string[] texts)
    {
        var lines = new List<DialogueManager.DialogueContent>();
        foreach (var text in texts) lines.Add(new DialogueManager.DialogueContent { name = who, text = text });
        return lines;
    }

    static GameObject Root(string name, params Type[] components)
    {
        // Adding the object to roots here is undone by Child when it is later parented, so nested
        // objects are not loaded twice as roots.
        var g = new GameObject(name, components);
        roots.Add(g);
        return g;
    }

    static GameObject World(string name, Vector3 position, string tag, params Type[] components)
    {
        var g = Root(name, components);
        g.tag = tag;
        // Roots have no parent, so this is both world and local position.
        g.transform.position = position;
        return g;
    }

    static GameObject Ui(string name, GameObject parent) => Child(new GameObject(name, typeof(RectTransform)), parent);

    static GameObject Child(GameObject child, GameObject parent)
    {
        roots.Remove(child);
        // Keeps world position, since worldPositionStays defaults to true.
        child.transform.SetParent(parent.transform);
        return child;
    }

    static GameObject Hidden(GameObject g)
    {
        g.SetActive(false);
        return g;
    }

    /// <summary>A private serialized field, as the saved scene would fill it.</summary>
    static void Set(object target, string field, object value)
    {
        // GetField on the runtime type only sees private instance fields declared on that type. A
        // misspelled or inherited field gives null, and the SetValue call then throws a
        // NullReferenceException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
