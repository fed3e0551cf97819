/*
 * Tests drive the game's scripts through Host with typed command lines and then assert on the
 * scene those commands leave behind. Each test starts from a freshly loaded scene and feeds
 * commands in order with Play. It reads results back through helpers that find objects by
 * slash-separated path.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

// The singletons are static: each test loads a fresh scene, one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs of the game, played on the example's scene as the host plays typed commands.</summary>
public class JobTests
{
    /// <summary>
    /// The host is given TextWriter.Null, which discards anything written to it, so the tests' runs
    /// print nothing.
    /// </summary>
    readonly Host host = new Host(TextWriter.Null);

    /// <summary>
    /// xUnit builds a new instance of the class for every test, so each test gets its own freshly
    /// loaded scene here.
    /// </summary>
    public JobTests()
    {
        GameScene.Load();
    }

    /// <summary>
    /// Lines run strictly in order, so each command sees the state the earlier ones left behind.
    /// </summary>
    void Play(params string[] lines)
    {
        foreach (var line in lines) host.Run(line);
    }

    static GameManager GM => GameManager.instanceGM;
    static UIManage UI => UIManage.instanceUI;
    /// <summary>
    /// At must give null for an object that is gone, because the GuGu and NPC tests assert exactly
    /// that.
    /// </summary>
    static GameObject At(string path) => Host.Find(path);
    static bool Shown(string path) => At(path).activeInHierarchy;
    static string Text(string path) => At(path).GetComponent<TextMeshProUGUI>().text;
    static Vector2 Velocity(string path) => At(path).GetComponent<Rigidbody2D>().velocity;
    static Transform Grid(string path) => At(path).transform;

    [Fact]
    public void SceneStart_BringsUpSingletonsAndHidesMenus()
    {
        Assert.NotNull(GM);
        Assert.NotNull(DialogueManager.instance);
        Assert.False(Shown("Canvas/Bag") || Shown("Canvas/CharacterMenu") || Shown("Canvas/ButtonF") || Shown("Canvas/AreaName"));
        Assert.Equal(3, Grid("Canvas/Bag/Grid").childCount);
        Assert.Equal("", Text("Canvas/Bag/ItemName"));
        Assert.False(UI.useButton.enabled);
        Assert.Equal(5, Grid("Canvas/GetItemBase").childCount);
        Assert.False(Shown("Canvas/GetItemBase/0"));
    }

    [Fact]
    public void WalkByKeys_MovesThenStopsKeepingFacing()
    {
        Play("move 1 0", "frames 2");
        Assert.Equal(5, Velocity("Yin").x);
        Assert.True(At("Yin").transform.position.x > 0);
        var animator = At("Yin").GetComponent<Animator>().parameters;
        Assert.Equal(true, animator["isMoving"]);
        Play("move 0 0", "frames 2");
        Assert.Equal(0, Velocity("Yin").x);
        Assert.Equal(false, animator["isMoving"]);
        Assert.Equal(1f, animator["deltaX"]);
    }

    [Fact]
    public void ControlOff_NoWalkingNoAttack()
    {
        Play("key c", "move 1 0", "frames 2", "key j");
        Assert.False(GM.canControl);
        Assert.Equal(0, Velocity("Yin").x);
        Assert.False(Shown("Yin/Sword/Hit"));
    }

    [Fact]
    public void Joystick_BeatsKeysOnlyOffCentre()
    {
        Play("move 0 1", "drag 200 100", "frames 1");
        Assert.Equal(1, GM.variableJoystick.inputVector.x, 3);
        Assert.Equal(200 / 3f, ((RectTransform)At("Canvas/Joystick/Knob").transform).anchoredPosition.x, 3);
        Assert.Equal((1f, 0f), (GM.move.x, GM.move.y));
        Play("release");
        Assert.Equal((0f, 1f), (GM.move.x, GM.move.y));
    }

    [Fact]
    public void Swimming_HalvesSpeedAndShowsSwimSpriteInWater()
    {
        var swim = At("Yin/Player").GetComponent<SpriteRenderer>();
        var hero = At("Yin").GetComponent<playercontrol>();
        Play("touch Yin/Player Water");
        Assert.Equal((1f, 2.5f), (System.Math.Min(swim.color.a, 1), hero.moveSpeedNow));
        Play("leave Yin/Player Water");
        Assert.Equal((0f, 5f), (swim.color.a, hero.moveSpeedNow));
    }

    [Fact]
    public void OtherTags_AreIgnored()
    {
        Play("touch Yin/Player GuGu", "touch Water EnemyArea", "touch Water NPC", "frames 2");
        Assert.NotNull(At("GuGu"));
        Assert.Equal(5, At("Yin").GetComponent<playercontrol>().moveSpeedNow);
        Assert.Equal(0, Velocity("EnemyArea/Enemy1").magnitude);
        Assert.Null(GM.TalkObj);
        Assert.False(Shown("Canvas/ButtonF"));
    }

    [Fact]
    public void Bag_TogglesAndShowsTheActiveBag()
    {
        Play("key b", "click UIManage BagTurntoWeaponBag");
        Assert.True(Shown("Canvas/Bag"));
        Assert.False(GM.canControl);
        Assert.Equal(1, Grid("Canvas/Bag/Grid").childCount);
        Assert.Equal("Sword", At("Canvas/Bag/Grid/0/Image").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Equal("1", Text("Canvas/Bag/Grid/0/Number"));
        Play("key b");
        Assert.False(Shown("Canvas/Bag"));
        Assert.True(GM.canControl);
    }

    [Fact]
    public void ItemDetail_EnablesUseOnlyForUsableItem()
    {
        Play("key b", "click Canvas/Bag/Grid/2 ItemOnClicked");
        Assert.Equal(("Potion", "Heals a little."), (Text("Canvas/Bag/ItemName"), Text("Canvas/Bag/ItemInfo")));
        Assert.True(UI.useButton.enabled);
        Play("click Canvas/Bag/Grid/0 ItemOnClicked");
        Assert.False(UI.useButton.enabled);
    }

    [Fact]
    public void CharacterMenu_Toggles()
    {
        Play("key c");
        Assert.True(Shown("Canvas/CharacterMenu") && !GM.canControl);
        Play("key c");
        Assert.True(!Shown("Canvas/CharacterMenu") && GM.canControl);
    }

    [Fact]
    public void HeroSwitch_AnboTakesYinsPlaceCameraFButtonAndAttacks()
    {
        Play("move 1 0", "frames 3", "move 0 0");
        var place = At("Yin").transform.position;
        Play("click GameManager ChangeToAnbo", "touch Anbo/Player NPC", "key j");
        Assert.False(Shown("Yin"));
        Assert.Equal(place.x, At("Anbo").transform.position.x);
        Assert.Same(At("Anbo").transform, GM.Camera.Follow);
        Assert.Equal(place.x, At("Canvas/ButtonF").transform.position.x);
        Assert.True(Shown("Anbo/Sword/Hit"));
        GM.Camera.Follow = null;
        Play("click GameManager CameraReset");
        Assert.Same(At("Anbo").transform, GM.Camera.Follow);
    }

    [Fact]
    public void Attack_ShowsHitPointingTheLastWayMovedUntilEndAttack()
    {
        Play("move 1 0", "frames 2", "move 0 0", "key j");
        Assert.True(Shown("Yin/Sword/Hit"));
        Assert.Equal(90, At("Yin/Sword").transform.rotation.eulerAngles.z, 3);
        Play("click Yin/Sword/Hit EndAttack");
        Assert.False(Shown("Yin/Sword/Hit"));
    }

    [Fact]
    public void Magic_ShowsMagicHitNotSword()
    {
        Play("key k");
        Assert.True(Shown("Yin/Magic/Hit") && !Shown("Yin/Sword/Hit"));
    }

    [Fact]
    public void GuGu_FlashesDropsGoodsAndBreaks()
    {
        var material = At("GuGu").GetComponent<SpriteRenderer>().material;
        Play("key j", "touch Yin/Sword/Hit GuGu");
        Assert.Null(At("GuGu"));
        Assert.Equal(1, material.GetFloat("_FlashAmount"));
        Assert.Equal(-3, At("Goods(Clone)").transform.position.x);
    }

    [Fact]
    public void EnemyArea_EnemiesComeAtThePlayerWhileInside()
    {
        Play("touch Yin/Player EnemyArea", "frames 2");
        Assert.True(Velocity("EnemyArea/Enemy1").x > 0 && Velocity("EnemyArea/Enemy2").x < 0);
        Play("leave Yin/Player EnemyArea", "frames 1");
        Assert.Equal(0, Velocity("EnemyArea/Enemy1").magnitude);
    }

    [Fact]
    public void Npc_TalkWalksLinesThenGivesAndLeaves()
    {
        Play("touch Yin/Player NPC");
        Assert.True(Shown("Canvas/ButtonF"));
        Play("key f");
        Assert.Equal(("Old Man", "Hello, traveller."), (Text("Canvas/DialogueBox/Name"), Text("Canvas/DialogueBox/Text")));
        Assert.False(GM.canControl);
        Play("key space");
        Assert.Equal("Take this gift.", Text("Canvas/DialogueBox/Text"));
        Play("key space");
        Assert.False(Shown("Canvas/DialogueBox"));
        Assert.True(GM.canControl && Shown("Gift"));
        Assert.Null(At("NPC"));
    }

    [Fact]
    public void Npc_LeadInEndsOnTalkNextWithFirstLineShown()
    {
        Play("touch Yin/Player NPC2", "key f");
        Assert.True(At("LeadIn").GetComponent<UnityEngine.Playables.PlayableDirector>().played);
        Assert.False(Shown("Canvas/DialogueBox"));
        Play("key space");
        Assert.False(Shown("LeadIn"));
        Assert.Equal("The lake is calm today.", Text("Canvas/DialogueBox/Text"));
        Play("key space", "key space");
        Assert.True(At("Outro").GetComponent<UnityEngine.Playables.PlayableDirector>().played);
    }

    [Fact]
    public void Talk_WithNobodyNearDoesNothing()
    {
        Play("key f", "touch Yin/Player NPC2", "leave Yin/Player NPC2", "key f");
        Assert.False(Shown("Canvas/ButtonF") || Shown("LeadIn") || Shown("Canvas/DialogueBox"));
        Assert.True(GM.canControl);
    }

    [Fact]
    public void Dialogue_NoNewOneWhileOneShows()
    {
        Play("touch Yin/Player NPC", "key f", "key space", "key f", "touch Yin/Player Invent");
        Assert.Equal("Take this gift.", Text("Canvas/DialogueBox/Text"));
    }

    [Fact]
    public void Invent_ShowsLinesAtOnceOrAfterItsLeadIn()
    {
        Play("touch Yin/Player Invent");
        Assert.Equal("Something moves in the grass.", Text("Canvas/DialogueBox/Text"));
        Play("key space", "touch Yin/Player Invent2");
        Assert.False(Shown("Canvas/DialogueBox"));
        Play("click Invent2 TalkAfterAni");
        Assert.Equal("The bridge is broken.", Text("Canvas/DialogueBox/Text"));
    }

    /// <summary>
    /// Both cooking tests use this to reach the open cook menu at the pot.
    /// </summary>
    void OpenCook()
    {
        Play("touch Yin/Player Pot", "key f", "click Canvas/CookUI OpenCook");
    }

    [Fact]
    public void Cooking_IngredientsOnceIntoThePotThenTheRecipe()
    {
        OpenCook();
        Assert.True(Shown("Canvas/CookUI") && Shown("Canvas/CookMenu") && !Shown("Canvas/ButtonF"));
        Assert.Equal(2, Grid("Canvas/CookMenu/CookGrid").childCount);
        Play("click Canvas/CookMenu/CookGrid/0 AddToPot", "click Canvas/CookMenu/CookGrid/0 AddToPot", "click Canvas/CookMenu/CookGrid/1 AddToPot");
        Assert.Equal(new[] { "A", "B" }, UI.cookPot);
        Assert.Equal(2, Grid("Canvas/CookMenu/PotGrid").childCount);
        Play("click UIManage Cook");
        Assert.Equal("FishStew", UI.cookBag.itemList.Single().itemName);
        Assert.Equal(1, UI.cookBag.itemList[0].itemHeld);
        Assert.Equal("FishStew", At("Canvas/CookMenu/PotGrid/0/Image").GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void Cook_FirstRecipeTwiceWithoutErrorEmptyPotAndWrongOrderFindNothing()
    {
        OpenCook();
        Play("click UIManage Cook", "click Canvas/CookMenu/CookGrid/0 AddToPot", "click UIManage Cook", "click UIManage Cook", "click Canvas/CookMenu/CookGrid/0 AddToPot", "click UIManage Cook");
        Assert.Equal(("ApplePie", 2), (UI.cookBag.itemList.Single().itemName, UI.cookBag.itemList[0].itemHeld));
        Assert.Empty(Debug.errors);
        GameScene.Load();
        OpenCook();
        Play("click Canvas/CookMenu/CookGrid/1 AddToPot", "click Canvas/CookMenu/CookGrid/0 AddToPot", "click UIManage Cook");
        Assert.Empty(UI.cookBag.itemList);
    }

    [Fact]
    public void GotItem_PlaysSoundShowsPanelUntilBackToPool()
    {
        Play("get Apple");
        Assert.Same(UI.pressClip, At("UIManage").GetComponent<AudioSource>().lastClip);
        Assert.True(Shown("Canvas/GetItemBase/0"));
        Assert.Equal("Apple", Text("Canvas/GetItemBase/0/Text"));
        Play("click Canvas/GetItemBase/0 BackToPool");
        Assert.False(Shown("Canvas/GetItemBase/0"));
    }

    [Fact]
    public void AreaName_ShowsTheName()
    {
        Play("area Dark Forest");
        Assert.True(Shown("Canvas/AreaName"));
        Assert.Equal("Dark Forest", Text("Canvas/AreaName/Text"));
    }
}
