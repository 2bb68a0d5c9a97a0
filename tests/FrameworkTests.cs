/*
 * Tests the box framework the way an outside caller would use it. HandIn writes a zip bundle
 * holding four test box prefabs, each described by the indented Panel text, plus empty image and
 * sound entries. It then loads that bundle through WWW and installs the asset and class tables,
 * once per process. The TestBox subclasses log each refresh code and each input as "id:code", with
 * ids 101 to 104 taken from the class name's letter; A names 102 as its lower box and B names 101
 * as its upper box. The tests then cover box chains, part groups, themes, sound, translation,
 * scenes, the message log, the command queue, lookups, collider queries and layout helpers. All of
 * them share the game's static managers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A caller's boxes: each logs its refresh codes and input as "id:code".</summary>
public class TestBox : AManage_Box
{
    /// <summary>
    /// The log is static and shared by all four boxes, so tests clear it before checking a
    /// sequence.
    /// </summary>
    public static readonly List<string> log = new List<string>();
    /// <summary>
    /// The id comes from the eighth character of the class name: "TestBoxA"[7] is 'A', giving 100 +
    /// 0 + 1 = 101, and D gives 104. Box(string) uses the same formula.
    /// </summary>
    public override int GetEBoxInt() { return 100 + GetType().Name[7] - 'A' + 1; }
    public override void ToRefreshLayout(int theNum) { log.Add(GetEBoxInt() + ":" + theNum); }
    protected override void ToButtonDown(int theIndex) { log.Add(GetEBoxInt() + ":down" + theIndex); }
    protected override void ToSingleButtonDown(int theIndex, int theCurrentSingle) { log.Add(GetEBoxInt() + ":single" + theCurrentSingle); }
    protected override void ToMoreButtonDown(int theIndex) { log.Add(GetEBoxInt() + ":more" + theIndex); }
}
/// <summary>
/// A lists B (102) as its lower box, so opening or closing A carries B with it.
/// </summary>
public class TestBoxA : TestBox { public override int[] GetLowerEBoxInts() { return new[] { 102 }; } }
public class TestBoxB : TestBox { public override int GetUpperEBoxInt() { return 101; } }
public class TestBoxC : TestBox { }
public class TestBoxD : TestBox { }

/// <summary>
/// The framework (002_part) from a caller, on the game started in this process: the caller hands
/// in its box classes and, in an asset bundle, their views, images and sounds.
/// </summary>
public class FrameworkTests
{
    /// <summary>
    /// Each prefab is the box name followed by this indented layout. It has a fixed title, two
    /// buttons A and B (A with a Border image), an image, an input field, two multi-choice items, a
    /// single row of three, a slider, an Hp texbar with Back and Bar, and a text line. A's label
    /// and the title use the source text that the translation test maps to "Begin".
    /// </summary>
    private const string Panel = "  Fixed\n    Title Text=开始\n  Button\n    A pos=-100,0 size=80,30 Image Button\n      Label Text=开始\n      Border Image\n"
        + "    B pos=100,0 size=80,30 Image Button\n      Label Text=B\n  Image\n    Pic Image\n  InputField\n    Name Image InputField\n"
        + "  More\n    M0 Image Button\n      Label Text=M0\n    M1 Image Button\n      Label Text=M1\n"
        + "  Single\n    Row\n      S0 Image Button\n        Label Text=S0\n      S1 Image Button\n        Label Text=S1\n      S2 Image Button\n        Label Text=S2\n"
        + "  Slider\n    Volume Image Button Slider\n  TexBar\n    Hp\n      Back size=200,10 Image\n      Bar size=200,10 Image\n  Text\n    Line Text=\n";
    /// <summary>
    /// Set on the first HandIn, so the bundle is built and the tables installed only once per
    /// process.
    /// </summary>
    private static bool isHandedIn;

    /// <summary>
    /// Starts the game on every call, but builds and installs the bundle only once.
    /// </summary>
    private static void HandIn()
    {
        Host.StartGame();
        if (isHandedIn) return;
        isHandedIn = true;
        string bundle = Path.Combine(Host.NewDataDir(), "Test.assetbundle");
        using (ZipArchive zip = ZipFile.Open(bundle, ZipArchiveMode.Create))
        {
            foreach (string name in new[] { "TestBoxA", "TestBoxB", "TestBoxC", "TestBoxD" })
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry(name + ".prefab").Open())) writer.Write(name + "\n" + Panel);
            // These entries are empty, and their names are what the themed lookups search for. The
            // list holds TestBoxA's button 0 image, the border and disabled-border base sprites,
            // the button-down sound, TestBoxA's own sound, and Beep and Tune.
            foreach (string name in new[] { "TestBoxA_Button_0_Image.png", "Button_ButtonBorder_Image.png", "Button_ButtonDisEnable_Image.png", "Button_ButtonDown_Sound.wav", "TestBoxA_Sound.wav", "Beep.wav", "Tune.wav" })
                zip.CreateEntry(name).Open().Close();
        }
        Hashtable assets = new Hashtable();
        // Every loaded asset is keyed by its name. Hashtable.Add throws on a duplicate name.
        foreach (UnityEngine.Object asset in new WWW("file://" + bundle).assetBundle.LoadAll()) assets.Add(asset.name, asset);
        // These two assignments install one-table arrays for assets and classes. The lookup test
        // shows the game's own classes and prefabs are still found alongside them.
        SManage.hashNameAndAssetObjs = new[] { assets };
        SManage.hashNameAndClassObjs = new[] { new Hashtable { { "TestBoxA", typeof(TestBoxA) }, { "TestBoxB", typeof(TestBoxB) }, { "TestBoxC", typeof(TestBoxC) }, { "TestBoxD", typeof(TestBoxD) } } };
    }

    /// <summary>
    /// Loads the named test box under the scene part of the canvas if it is not loaded yet, and
    /// returns it by its letter-derived id.
    /// </summary>
    private static AManage_Box Box(string theName)
    {
        HandIn();
        int id = 100 + theName[7] - 'A' + 1;
        if (SManage_Box.GetBoxC(id) == null) SManage_Box.LoadManageBox(SManage.uiCanvas.transform.FindChild("CManage_Scene"), new[] { theName });
        return SManage_Box.GetBoxC(id);
    }

    private static void Click(Transform theTra)
    {
        Player.Press(theTra.gameObject);
        Player.Release();
    }

    [Fact]
    public void BoxesOpenAndCloseAsAChainWithTheirLowerBoxesAndTakeInputWhenCurrent()
    {
        // A freshly loaded box starts inactive. A's panel gives it two buttons and a fixed part.
        AManage_Box a = Box("TestBoxA"), b = Box("TestBoxB"), c = Box("TestBoxC"), d = Box("TestBoxD");
        Assert.False(a.GetActive());
        Assert.Equal(2, a.buttonC.buttonTras.Length);
        Assert.NotNull(a.fixedTra);
        // The current box is saved so the test can check it is restored once every box is closed.
        int before = SManage_Box.currentEBoxInt;
        TestBox.log.Clear();
        a.OpenBox();
        // Opening A also opens its lower box B. A logs -2 then -1, and B logs -1 then -2.
        Assert.Equal(new[] { "101:-2", "101:-1", "102:-1", "102:-2" }, TestBox.log);
        Assert.True(b.GetActive());
        c.OpenBox();
        Assert.Equal(103, SManage_Box.currentEBoxInt);
        TestBox.log.Clear();
        // While C is current, clicks on A and B log nothing, so only the current chain takes
        // input.
        Click(a.buttonC.buttonTras[1]);
        Click(b.buttonC.buttonTras[1]);
        Assert.Empty(TestBox.log);
        c.CloseBox();
        Assert.Equal(101, SManage_Box.currentEBoxInt);
        Click(a.buttonC.buttonTras[1]);
        Click(b.buttonC.buttonTras[0]);
        // Closing C logs -3, and A and B each log -1 as they become current again. A's button 1
        // and B's button 0 then both reach their boxes, so a lower box takes input along with its
        // upper one.
        Assert.Equal(new[] { "103:-3", "101:-1", "102:-1", "101:down1", "102:down0" }, TestBox.log);

        TestBox.log.Clear();
        // Setting a target box and stepping 60 frames switches to C and resets the target to -1.
        // Meanwhile A logs -4 two or three times.
        SManage_Box.targetEBoxInt = 103;
        for (int step = 0; step < 60; step++) Player.Step();
        Assert.Equal(103, SManage_Box.currentEBoxInt);
        Assert.Equal(-1, SManage_Box.targetEBoxInt);
        Assert.InRange(TestBox.log.Count(line => line == "101:-4"), 2, 3);
        c.CloseBox();
        // Closing A closes B with it. With no boxes left open, the current box returns to the one
        // saved at the start.
        a.CloseBox();
        Assert.False(b.GetActive());
        Assert.Equal(before, SManage_Box.currentEBoxInt);

        // Closing C while D is current leaves D current. When C is reopened and closed again,
        // current returns to D (104), not to the box saved at the start.
        c.OpenBox();
        d.OpenBox();
        c.CloseBox();
        c.OpenBox();
        c.CloseBox();
        Assert.Equal(104, SManage_Box.currentEBoxInt);
        d.CloseBox();
        Assert.Equal(before, SManage_Box.currentEBoxInt);
    }

    [Fact]
    public void PartGroupsShowEnableChooseAndMeasure()
    {
        AManage_Box a = Box("TestBoxA");
        a.OpenBox();
        // SetActive with -1 hides a button and with 0 shows it again.
        a.buttonC.SetActive(1, -1);
        Assert.False(a.buttonC.GetActive(1));
        a.buttonC.SetActive(1, 0);
        Assert.True(a.buttonC.GetActive(1));
        Image border = a.buttonC.buttonTras[0].FindChild("Border").GetComponent<Image>();
        Color baseColor = a.buttonC.buttonTras[0].GetComponent<Image>().color;
        // Disabling a button turns its image gray and swaps its Border sprite for the
        // disabled-border image. Clicks on it are then ignored.
        a.buttonC.SetEnable(0, false);
        Assert.Equal(Color.gray, a.buttonC.buttonTras[0].GetComponent<Image>().color);
        Assert.Equal("Button_ButtonDisEnable_Image", border.sprite.name);
        TestBox.log.Clear();
        Click(a.buttonC.buttonTras[0]);
        Assert.Empty(TestBox.log);
        // After LoadAllImage, enabling the button restores the base color and the border sprite.
        a.LoadAllImage();
        a.buttonC.SetEnable(0, true);
        Assert.Equal(baseColor, a.buttonC.buttonTras[0].GetComponent<Image>().color);
        Assert.Equal("Button_ButtonBorder_Image", border.sprite.name);
        a.buttonC.SetTextContent(1, "x");
        Assert.Equal("x", a.buttonC.GetTextContent(1));
        a.buttonC.SetImage(1, (Texture2D)SManage.GetAsset(SManage.EAssetType.Texture2D, "TestBoxA_Button_0_Image"));
        Assert.Equal("TestBoxA_Button_0_Image", a.buttonC.GetImage(1).name);
        // Setting a null sprite is accepted, and reading it back gives null.
        a.imageC.SetImage(0, (Sprite)null);
        Assert.Null(a.imageC.GetImage(0));
        a.inputFieldC.SetTextContent(0, "name");
        Assert.Equal("name", a.inputFieldC.GetTextContent(0));
        a.textC.SetTextContent(0, "line");
        Assert.Equal("line", a.textC.GetTextContent(0));

        // Each multi-choice item toggles on its own, so both can be chosen at once. A second click
        // unchooses M0, which then shows gray.
        Click(a.moreC.moreTras[0]);
        Click(a.moreC.moreTras[1]);
        Assert.True(a.moreC.GetChoose(0) && a.moreC.GetChoose(1));
        Click(a.moreC.moreTras[0]);
        Assert.False(a.moreC.GetChoose(0));
        Assert.Equal(Color.gray, a.moreC.moreTras[0].GetComponent<Image>().color);

        // Clicking S2 makes it the row's choice and turns it gray.
        Click(a.singleC.singleTras[0].GetChild(2));
        Assert.Equal(2, a.singleC.GetCurrentSingle(0));
        Assert.Equal(Color.gray, a.singleC.singleTras[0].GetChild(2).GetComponent<Image>().color);
        // Hiding item 0 leaves the choice at 2. Hiding the chosen item 2 moves the choice to 1,
        // and both items are then shown again with 1.
        a.singleC.SetActive(0, 0, -1);
        Assert.Equal(2, a.singleC.GetCurrentSingle(0));
        a.singleC.SetActive(0, 2, -1);
        Assert.Equal(1, a.singleC.GetCurrentSingle(0));
        a.singleC.SetActive(0, 0, 1);
        a.singleC.SetActive(0, 2, 1);

        // Values are clamped: a slider set to 3 reads 1, and a texbar set to 1.5 reads 1.
        a.sliderC.SetSliderValue(0, 3f);
        Assert.Equal(1f, a.sliderC.GetSliderValue(0));
        a.texBarC.SetTexBarPercent(0, 0.25f);
        Assert.Equal(0.25f, a.texBarC.GetTexBarPercent(0));
        a.texBarC.SetTexBarPercent(0, 1.5f);
        Assert.Equal(1f, a.texBarC.GetTexBarPercent(0));
        a.CloseBox();
    }

    [Fact]
    public void ThemedImagesAndSoundsComeByName()
    {
        AManage_Box a = Box("TestBoxA"), c = Box("TestBoxC");
        // Themed images are found by box name, group and index, so A's button 0 gets
        // "TestBoxA_Button_0_Image". C has no such entry and gets null.
        Assert.Equal("TestBoxA_Button_0_Image", a.buttonC.GetImage(0).name);
        Assert.Null(c.buttonC.GetImage(0));
        Assert.Equal("Button_ButtonBorder_Image", a.buttonC.baseSprites[0].name);
        // A's own sound, found as "TestBoxA_Sound", is the clip playing.
        Assert.Equal("TestBoxA_Sound", SManage_Sound.audioSource.clip.name);
        Assert.True(SManage_Sound.audioSource.isPlaying);
        a.OpenBox();
        Click(a.buttonC.buttonTras[1]);
        // Clicking a button plays the button-down sound as a one-shot.
        Assert.Equal("Button_ButtonDown_Sound", SManage_Sound.audioSource.playedOneShots.Last().name);
        a.CloseBox();

        AudioClip tune = (AudioClip)SManage.GetAsset(SManage.EAssetType.AudioClip, "Tune");
        // Asking for the clip that is already set does not restart it, even after it was stopped
        // outside SManage_Sound. Only SManage_Sound.Stop lets the same clip play again.
        SManage_Sound.PlayBackground(tune, true);
        SManage_Sound.audioSource.Stop();
        SManage_Sound.PlayBackground(tune, true);
        Assert.False(SManage_Sound.audioSource.isPlaying);
        SManage_Sound.Stop();
        SManage_Sound.PlayBackground(tune, false);
        Assert.True(SManage_Sound.audioSource.isPlaying);
        Assert.False(SManage_Sound.audioSource.loop);
        SManage_Sound.PlayOneShot((AudioClip)SManage.GetAsset(SManage.EAssetType.AudioClip, "Beep"));
        Assert.Equal("Beep", SManage_Sound.audioSource.playedOneShots.Last().name);
        // musicVolume works in percent: 30 gives a volume of 0.3. The closing line sets it back to
        // 50.
        SManage_Sound.musicVolume = 30;
        Assert.Equal(0.3f, SManage_Sound.audioSource.volume, 0.001);
        SManage_Sound.musicVolume = 50;
    }

    [Fact]
    public void TranslationSwitchesByTheOneBasedTableIndexAndFixedTextsTranslateOnLoad()
    {
        HandIn();
        // Each table entry is "source:target", and entries are separated by "|". The index is
        // one-based, so the count of tables selects the table just added.
        SManage_Box.AddTargetLanguage("开始:Begin|B:Bee");
        int table = SManage_Box.listHashChineseAndOtherLanguage.Count;
        SManage_Box.loadLanguageIndex = table;
        AManage_Box d = Box("TestBoxD");
        Assert.Equal("Bee", SManage_Box.SwitchTargetLanguage("B"));
        // An unknown word comes back unchanged. An index past the count, or 0, returns the source
        // text.
        Assert.Equal("C", SManage_Box.SwitchTargetLanguage("C"));
        SManage_Box.loadLanguageIndex = table + 1;
        Assert.Equal("B", SManage_Box.SwitchTargetLanguage("B"));
        SManage_Box.loadLanguageIndex = 0;
        Assert.Equal("B", SManage_Box.SwitchTargetLanguage("B"));
        // D was loaded while the new table was selected. Its title and button 0 still read "Begin"
        // after the index goes back to 0, while A's button keeps the source text.
        Assert.Equal("Begin", d.fixedTra.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("Begin", d.buttonC.GetTextContent(0));
        Assert.Equal("开始", Box("TestBoxA").buttonC.GetTextContent(0));
    }

    [Fact]
    public void ScenesSwitchByIndexNameAndTargetWithTheirEventsAndQuit()
    {
        HandIn();
        int perpetual = 0, once = 0, starts = 0;
        SManage_Scene.WhenPerpetualSwitchSceneEvent += () => perpetual++;
        SManage_Scene.WhenOnceSwitchSceneEvent += () => once++;
        SManage_Scene.WhenOnceStartSceneEvent += () => starts++;
        // SwitchScene does not load the main menu's box at once. The box appears and becomes
        // current within the next three steps.
        SManage_Scene.SwitchScene((int)MiveVik_Client.EScene.Client_MainMenu);
        Assert.Null(SManage_Box.GetBoxC((int)MiveVik_Client.EBox.CManage_Client_Box_MainMenu));
        for (int step = 0; step < 3; step++) Player.Step();
        Assert.Equal(1, SManage_Scene.currentESceneInt);
        Assert.Equal((int)MiveVik_Client.EBox.CManage_Client_Box_MainMenu, SManage_Box.currentEBoxInt);
        SManage_Scene.StartSceneEvent();
        SManage_Scene.SwitchScene("Client_MainMenu");
        // After two switches the perpetual handler has run twice and the once handler once. The
        // start handler, subscribed before the first switch, shows no calls even after
        // StartSceneEvent.
        Assert.Equal(new[] { 2, 1, 0 }, new[] { perpetual, once, starts });

        // A target scene is taken up on later steps. It adds one more perpetual call, and the
        // target is reset to -1.
        SManage_Scene.targetESceneInt = (int)MiveVik_Client.EScene.Client_MainMenu;
        for (int step = 0; step < 120; step++) Player.Step();
        Assert.Equal(3, perpetual);
        Assert.Equal(-1, SManage_Scene.targetESceneInt);
        Assert.InRange(SManage.systemFrame, 49, 51);

        // Both a switch to -1 and a switch to "Quit" set Player.isQuit by the next step.
        foreach (Action quit in new Action[] { () => SManage_Scene.SwitchScene(-1), () => SManage_Scene.SwitchScene("Quit") })
        {
            Player.isQuit = false;
            quit();
            Player.Step();
            Assert.True(Player.isQuit);
        }
        Player.isQuit = false;
        SManage_Scene.SwitchScene((int)MiveVik_Client.EScene.Client_MainMenu);
        for (int step = 0; step < 3; step++) Player.Step();
    }

    [Fact]
    public void MessageLogKeepsItsLimitsAndShowsTheLastLinesWithTheMarker()
    {
        SManage_Message.ToReset();
        // Channel 1 shows at most 2 lines and saves at most 3. After adding a to d, only b, c and
        // d are kept.
        SManage_Message.SetMaxShowLenght(1, 2);
        SManage_Message.SetMaxSaveLenght(1, 3);
        foreach (string line in new[] { "a", "b", "c", "d" }) SManage_Message.AddMessageStr(1, line);
        // Passing true returns every saved line. Passing false returns the last two shown lines
        // with the marker appended.
        Assert.Equal("b\nc\nd", SManage_Message.GetMessageStr(1, true));
        SManage_Message.newMessageStartStr = ">";
        Assert.Equal("c\nd>", SManage_Message.GetMessageStr(1, false));
        SManage_Message.SetMessageStr(0, "x");
        Assert.Equal("x>", SManage_Message.GetMessageStr(0, false));
        // A channel that was never written returns an empty string with no marker.
        Assert.Equal("", SManage_Message.GetMessageStr(2, false));
        SManage_Message.newMessageStartStr = "";
    }

    /// <summary>
    /// Records each command passed to it, in order.
    /// </summary>
    private class Order : AManage_Order
    {
        public readonly List<string> handled = new List<string>();
        protected override void ToCUpdate(string theMessageStr) { handled.Add(theMessageStr); }
    }

    [Fact]
    public void CommandsQueueUntilAHandlerStartsOneAnUpdateAndClearOnASwitch()
    {
        HandIn();
        // Commands added before a handler starts are kept in the queue.
        SManage_Order.AddMessageStr("one");
        SManage_Order.AddMessageStr("two");
        Order order = new Order();
        SManage_Order.StartOrderC(order);
        SManage_Order.AddMessageStr("three");
        // Each scene update hands one queued command to the handler: one, two and three arrive on
        // three separate updates.
        SManage_Scene.UpdateSceneEvent();
        Assert.Equal(new[] { "one" }, order.handled);
        SManage_Scene.UpdateSceneEvent();
        SManage_Scene.UpdateSceneEvent();
        SManage_Scene.UpdateSceneEvent();
        Assert.Equal(new[] { "one", "two", "three" }, order.handled);
        // A scene switch clears the handler slot and stops the handler.
        SManage_Scene.SwitchScene((int)MiveVik_Client.EScene.Client_MainMenu);
        Assert.Null(SManage_Order.orderC);
        Assert.False(order.isRun);
        for (int step = 0; step < 3; step++) Player.Step();
    }

    [Fact]
    public void TablesGiveClassesByNameAndAssetsByTypeAndName()
    {
        HandIn();
        Assert.Same(typeof(CManage_Client_Box_House), SManage.GetClassC("CManage_Client_Box_House"));
        Assert.Same(typeof(TestBoxA), SManage.GetClassC("TestBoxA"));
        Assert.Null(SManage.GetClassC("None"));
        Assert.IsType<GameObject>(SManage.GetAsset(SManage.EAssetType.GameObject, "Battle_Cube"));
        Assert.IsType<AudioClip>(SManage.GetAsset(SManage.EAssetType.AudioClip, "Beep"));
        // Lookups match on both type and name, so "Beep" as a Texture2D returns null.
        Assert.Null(SManage.GetAsset(SManage.EAssetType.Texture2D, "Beep"));
    }

    [Fact]
    public void ColliderQueriesFindWhatIsInTheConeTheSphereAheadAndTheLineAhead()
    {
        HandIn();
        // Every object is moved 5000 along x, so their positions relative to each other stay as
        // written. Each gets a box collider of the given size.
        Func<string, Vector3, Vector3, GameObject> make = (name, pos, size) =>
        {
            GameObject go = new GameObject(name);
            go.transform.position = pos + new Vector3(5000, 0, 0);
            go.AddComponent<BoxCollider>().size = size;
            return go;
        };
        GameObject me = make("Me", Vector3.zero, Vector3.one);
        GameObject[] others = { make("Ahead", new Vector3(0, 0, 5), new Vector3(1, 4, 1)), make("Side", new Vector3(5, 0, 0), Vector3.one), make("Behind", new Vector3(0, 0, -5), Vector3.one) };
        // The horizontal cone of reach 6 finds Ahead but not Side or Behind, although all three
        // are 5 away.
        Assert.Equal(new[] { "Ahead" }, SManage.GetFaceHorizontalCols(me.transform, 6).Select(col => col.name));
        // A sphere of radius 1, 5 ahead of Me, holds only Ahead.
        Assert.Equal(new[] { "Ahead" }, SManage.GetFaceRoundCols(me.transform, 1, 5).Select(col => col.name));
        Assert.Equal(new[] { "Ahead" }, SManage.GetFaceLineCols(me.transform, 6).Select(col => col.name));
        // A line of 3 stops short of Ahead, whose near face is at 4.5.
        Assert.Empty(SManage.GetFaceLineCols(me.transform, 3));
        // A sphere of radius 6 centred on Me returns three colliders.
        Assert.Equal(3, SManage.GetFaceRoundCols(me.transform, 6, 0).Length);
        foreach (GameObject go in others.Append(me)) UnityEngine.Object.Destroy(go);
        // One step lets the destroys take effect.
        Player.Step();
    }

    [Fact]
    public void LayoutHelpersAdaptCreateAndGiveColliders()
    {
        HandIn();
        Transform ui = SManage_Box.CreateUi("Battle_Ball");
        Assert.Same(SManage.uiCanvas.transform, ui.parent);
        // CreateUi parents the copy to the canvas at world position 480,100,0. It returns null for
        // an unknown name.
        Assert.Equal(new Vector3(480, 100, 0), ui.position);
        SManage_Box.AddUiBoxCollider(ui);
        Assert.Equal(new Vector3(20, 20, 10), ui.GetComponent<BoxCollider>().size);
        Assert.Null(SManage_Box.CreateUi("None"));

        ui.localPosition = new Vector3(0, 320, 0);
        // With automatic adapting off, ToAdapt leaves y at 320. With it on, y becomes 288, which
        // is 320 × 0.9.
        SManage_Box.ToAdapt(ui.parent);
        Assert.Equal(320, ui.localPosition.y);
        SManage_Box.isAutomateAdapt = true;
        SManage_Box.ToAdapt(ui.parent);
        SManage_Box.isAutomateAdapt = false;
        Assert.Equal(288, ui.localPosition.y, 0.01);
        UnityEngine.Object.Destroy(ui.gameObject);
        Player.Step();
    }
}
