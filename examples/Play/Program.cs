/*
 * Turns lines of standard input into steps of the player loop. Start registers a level for each
 * scene name except Quit, loads level 0 and steps until SManage_Box.currentEBoxInt leaves 0. Main
 * then hands each line, split on spaces, to Run and follows it with one Player.Step. Run first
 * rebuilds the numbered item list with Walk, so a number means the item as "screen" would list it
 * right then. Pointer commands call Player.Press, Drag and Release, which run the items'
 * EventTrigger callbacks at once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// The host: the Unity player's part for this game on the stand-in. It gives the level list, runs
/// the fixed steps and turns commands from standard input, one a line, into pointer input:
/// screen, click N, press N, drag DX DY, release, wait SECONDS, quit. Each command is followed by
/// one step. `--data DIR` keeps the player prefs in DIR.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Start(args);
        string line;
        while (!Player.isQuit && (line = Console.ReadLine()) != null)
        {
            Run(line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            // Even "screen" or a bad line advances fixed time by 0.02 s here. "quit" only asks to
            // stop, and the end of this step sets Player.isQuit, so no further line is read.
            Player.Step();
        }
        // If input ends first, the quit request and one step still run every OnApplicationQuit.
        if (!Player.isQuit)
        {
            Application.Quit();
            Player.Step();
        }
        return 0;
    }

    /// <summary>Gives the level list, loads level 0 and runs the steps up to the first box (the main menu).</summary>
    public static void Start(string[] args)
    {
        // A trailing "--data" with no folder after it is ignored, and if it is repeated, the last
        // folder wins.
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data") Application.persistentDataPath = args[i + 1];
        }
        foreach (string levelName in Enum.GetNames(typeof(MiveVik_Client.EScene)))
        {
            // A level's number is its place among the names, which Enum.GetNames sorts by value,
            // with Quit skipped.
            if (levelName != "Quit") Player.levels.Add(new KeyValuePair<string, Type>(levelName, Type.GetType("CScene_" + levelName + ", Assembly-CSharp")));
        }
        Application.LoadLevel(0);
        // LoadLevel only records the index, so level 0 appears at the end of the first step. The
        // cap of 500 steps limits the wait to 10 s of fixed time.
        for (int step = 0; step < 500 && SManage_Box.currentEBoxInt == 0 && !Player.isQuit; step++) Player.Step();
    }

    private static void Run(string[] theWords)
    {
        if (theWords.Length == 0) return;
        List<GameObject> items = new List<GameObject>();
        StringBuilder listing = new StringBuilder();
        Walk(items, listing);
        float dx, dy, seconds;
        switch (theWords[0])
        {
            case "screen":
                Console.WriteLine(listing.ToString());
                return;
            case "click":
            case "press":
                GameObject item = Item(theWords, items);
                if (item == null) return;
                // Press gives false for an inactive item, or for one without an enabled
                // EventTrigger that has delegates.
                if (!Player.Press(item)) Console.WriteLine(theWords[0] + " " + theWords[1] + ": " + Label(item) + " is disabled, nothing happens");
                // "press" leaves the item held for later drag and release lines.
                if (theWords[0] == "click") Player.Release();
                return;
            case "drag":
                if (theWords.Length < 3 || !float.TryParse(theWords[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dx)
                    || !float.TryParse(theWords[2], NumberStyles.Float, CultureInfo.InvariantCulture, out dy))
                    Console.WriteLine("cannot drag: give two numbers, as in 'drag 0 30'");
                else if (!Player.Drag(dx, dy)) Console.WriteLine("cannot drag: nothing is pressed");
                return;
            case "release":
                if (!Player.Release()) Console.WriteLine("cannot release: nothing is pressed");
                return;
            case "wait":
                if (theWords.Length < 2 || !float.TryParse(theWords[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                    Console.WriteLine("cannot wait: give the seconds, as in 'wait 2'");
                else for (int step = 1; step < Math.Round(seconds / Time.fixedDeltaTime) && !Player.isQuit; step++) Player.Step();
                return;
            case "quit":
                Application.Quit();
                return;
            default:
                Console.WriteLine("cannot do '" + string.Join(" ", theWords) + "': the commands are screen, click N, press N, drag DX DY, release, wait SECONDS, quit");
                return;
        }
    }

    private static GameObject Item(string[] theWords, List<GameObject> theItems)
    {
        int number;
        // Numbers are 1-based, as in the listing's "#N".
        if (theWords.Length < 2 || !int.TryParse(theWords[1], out number) || number < 1 || number > theItems.Count)
        {
            Console.WriteLine("cannot " + theWords[0] + " " + (theWords.Length < 2 ? "" : theWords[1]) + ": the screen has items 1 to " + theItems.Count);
            return null;
        }
        return theItems[number - 1];
    }

    private static string Label(GameObject theItem)
    {
        Text label = theItem.transform.childCount > 0 ? theItem.transform.GetChild(0).GetComponent<Text>() : null;
        return label == null ? "" : label.text;
    }

    /// <summary>Every active box by name, then its texts, numbered items and bars in hierarchy order; then the music.</summary>
    private static void Walk(List<GameObject> theItems, StringBuilder theListing)
    {
        foreach (GameObject go in Player.SceneObjects())
        {
            AManage_Box box = go.GetComponent<AManage_Box>();
            if (box == null || !go.activeInHierarchy) continue;
            theListing.AppendLine("== " + go.name);
            Walk(box, go.transform, theItems, theListing);
        }
        foreach (GameObject go in Player.roots)
        {
            AudioSource source = go.GetComponent<AudioSource>();
            if (source != null && source.isPlaying) theListing.AppendLine("music: " + source.clip.name);
        }
    }

    private static void Walk(AManage_Box theBox, Transform theTra, List<GameObject> theItems, StringBuilder theListing)
    {
        for (int index = 0; index < theTra.childCount; index++)
        {
            Transform child = theTra.GetChild(index);
            GameObject go = child.gameObject;
            if (!go.activeInHierarchy) continue;
            // An EventTrigger makes the object the next item, and its children are skipped, so its
            // label is not listed twice.
            if (go.GetComponent<EventTrigger>() != null)
            {
                theItems.Add(go);
                string state = go.GetComponent<Button>() != null && !go.GetComponent<Button>().enabled ? " (disabled)" : "";
                // The item is marked chosen when it is a moreC.moreTras entry that GetChoose
                // accepts. It is also marked when its parent is a singleC.singleTras row whose
                // GetCurrentSingle equals the item's raw child index, which counts inactive
                // siblings.
                int more = theBox.moreC == null ? -1 : Array.IndexOf(theBox.moreC.moreTras, child);
                if (more >= 0 && theBox.moreC.GetChoose(more)) state += " (chosen)";
                int row = theBox.singleC == null ? -1 : Array.IndexOf(theBox.singleC.singleTras, theTra);
                if (row >= 0 && theBox.singleC.GetCurrentSingle(row) == index) state += " (chosen)";
                theListing.AppendLine("#" + theItems.Count + " " + Label(go) + state);
                continue;
            }
            int bar = theBox.texBarC == null ? -1 : Array.IndexOf(theBox.texBarC.texBarTras, child);
            if (bar >= 0)
            {
                // The bar fraction is shown as a percent, so 0.25 gives 25%.
                theListing.AppendLine(go.name + " bar " + Math.Round(theBox.texBarC.GetTexBarPercent(bar) * 100) + "%");
                continue;
            }
            Text text = go.GetComponent<Text>();
            // A child named "Text" is shown under its parent's name, and the walk still goes into
            // that child.
            if (text != null) theListing.AppendLine((go.name == "Text" ? theTra.name : go.name) + ": " + text.text);
            Walk(theBox, child, theItems, theListing);
        }
    }
}
