/*
 * Holds the game's static tables and save state. ToInit parses four '|' separated tables into
 * name-keyed Hashtables; each table has a header entry first and "end" last, and each record's
 * fields are split on '_'. It then creates the four player lists and either builds a new game or
 * loads one from PlayerPrefs. ToInit has to run first, since every other method reads the tables
 * or lists it creates. Each list is saved under its own PlayerPrefs key as records joined by '|',
 * with "-1" standing for an empty list. Unlocking every furniture piece of a fight room opens that
 * room, and opening a room adds its neighbours to the fight rooms.
 */
using FDAsset;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SData_Client  {
    public struct TCat
    {
        public string catName;

        public int maxHp;
        public int atk;
        public int def;
        public int roundIntervalInt;

        /// <summary>
        /// Fields are read in header order from the '_' parts, so "Cat1_10_2_2_7" gives name Cat1,
        /// maxHp 10, atk 2, def 2 and roundIntervalInt 7. Fewer than five parts throws
        /// IndexOutOfRangeException, and a non-numeric part throws FormatException.
        /// </summary>
        public TCat(string theDatasStr)
        {
            string[] theDatasStrs = theDatasStr.Split('_');

            int myIndex = 0;
            catName = theDatasStrs[myIndex++];
            maxHp = int.Parse(theDatasStrs[myIndex++]);
            atk = int.Parse(theDatasStrs[myIndex++]);
            def = int.Parse(theDatasStrs[myIndex++]);
            roundIntervalInt = int.Parse(theDatasStrs[myIndex++]);
        }

        /// <summary>
        /// Writes the fields back in constructor order, so the result parses to an equal record. A
        /// name containing '_' or '|' would split into extra parts on load.
        /// </summary>
        public string GetTStr()
        {
            string retStr = string.Empty;

            retStr += catName;
            retStr += "_" + maxHp.ToString();
            retStr += "_" + atk.ToString();
            retStr += "_" + def.ToString();
            retStr += "_" + roundIntervalInt.ToString();

            return retStr;
        }
    }

    public static Hashtable hashCatNameAndTCat;
    /// <summary>
    /// Index 0 is the header and the last entry is "end". ToInit skips both, so rows have to sit
    /// between them.
    /// </summary>
    public static string tCatDatasStr = "catName_maxHp_atk_def_roundIntervalInt|"
        + "Cat1_10_2_2_7|Cat2_20_2_2_7|Cat3_30_2_2_5"
        + "|Cat4_50_3_2_5|Cat5_100_4_2_3|Cat6_200_5_2_3"
        + "|end";

    public struct TRoom
    {
        public string roomName;

        /// <summary>
        /// Both name lists are comma-separated inside one '_' field. "None" matches no room key, so
        /// OpenRoom skips it.
        /// </summary>
        public string otherRoomNamesStr;

        public string furnitureNamesStr;

        /// <summary>
        /// Furniture pieces unlocked so far. UnlockFightRoomFurniture raises it toward the number
        /// of comma-separated furniture names.
        /// </summary>
        public int currentFurnitureCount;

        public TRoom(string theDatasStr)
        {
            string[] theDatasStrs = theDatasStr.Split('_');

            int myIndex = 0;
            roomName = theDatasStrs[myIndex++];
            otherRoomNamesStr = theDatasStrs[myIndex++];
            furnitureNamesStr = theDatasStrs[myIndex++];
            currentFurnitureCount = int.Parse(theDatasStrs[myIndex++]);
        }

        public string GetTStr()
        {
            string retStr = string.Empty;

            retStr += roomName;
            retStr += "_" + otherRoomNamesStr;
            retStr += "_" + furnitureNamesStr;
            retStr += "_" + currentFurnitureCount.ToString();

            return retStr;
        }
    }

    public static Hashtable hashRoomNameAndTRoom;
    public static string tRoomDatasStr = "roomName_otherRoomNamesStr_furnitureNamesStr_currentFurnitureCount|"
        + "Room0_Room1_None_0|"
        + "Room1_Room12_Furniture1,Furniture2,Furniture3_0|"
        + "Room2_None_None_0|"
        + "Room3_Room4_Furniture28,Furniture29,Furniture30_0|"
        + "Room4_Room3,Room7_Furniture25,Furniture26,Furniture27_0|"
        + "Room5_Room4_Furniture22,Furniture23,Furniture24_0|"
        + "Room6_None_None_0|"
        + "Room7_Room8_Furniture31,Furniture32,Furniture33_0|"
        + "Room8_None_Furniture34,Furniture35,Furniture36_0|"
        + "Room9_Room5_Furniture19,Furniture20,Furniture21_0|"
        + "Room10_Room9_Furniture16,Furniture17,Furniture18_0|"
        + "Room11_Room10_Furniture13,Furniture14,Furniture15_0|"
        + "Room12_Room13_Furniture4,Furniture5,Furniture6_0|"
        + "Room13_Room14_Furniture7,Furniture8,Furniture9_0|"
        + "Room14_Room11_Furniture10,Furniture11,Furniture12_0|"
        + "end";

    public struct TFurniture
    {
        public string furnitureName;

        /// <summary>
        /// A comma-separated list of unit names, with repeats allowed; "Dog2,Dog2" lists the same
        /// unit twice.
        /// </summary>
        public string unitNamesStr;

        public TFurniture(string theDatasStr)
        {
            string[] theDatasStrs = theDatasStr.Split('_');

            int myIndex = 0;
            furnitureName = theDatasStrs[myIndex++];
            unitNamesStr = theDatasStrs[myIndex++];
        }

        public string GetTStr()
        {
            string retStr = string.Empty;

            retStr += furnitureName;
            retStr += "_" + unitNamesStr;

            return retStr;
        }
    }

    public static Hashtable hashFurnitureNameAndTFurniture;
    public static string tFurnitureDatasStr = "furnitureName_unitNamesStr|"
        + "Furniture1_Dog1|Furniture2_Dog2"
        + "|Furniture3_Dog2,Dog2|Furniture4_Dog3"
        + "|Furniture5_Dog3,Dog2|Furniture6_Dog4,Dog3"
        + "|Furniture7_Dog5|Furniture8_Dog5,Dog3,Dog3"
        + "|Furniture9_Dog5,Dog5|Furniture10_Dog6,Dog1,Dog1"
        + "|Furniture11_Dog6,Dog3|Furniture12_Dog3,Dog3,Dog3"
        + "|Furniture13_Dog6,Dog5|Furniture14_Dog7"
        + "|Furniture15_Dog7,Dog5|Furniture16_Dog7,Dog7"
        + "|Furniture17_Dog8,Dog3|Furniture18_Dog8,Dog5,Dog5"
        + "|Furniture19_Dog8,Dog8|Furniture20_Dog5,Dog5,Dog5"
        + "|Furniture21_Dog9,Dog2|Furniture22_Dog9,Dog3,Dog3"
        + "|Furniture23_Dog9,Dog6|Furniture24_Dog9,Dog7,Dog7"
        + "|Furniture25_Dog9,Dog9|Furniture26_Dog10,Dog2,Dog2"
        + "|Furniture27_Dog10,Dog6|Furniture28_Dog10,Dog7,Dog2"
        + "|Furniture29_Dog10,Dog10|Furniture30_Dog7,Dog7,Dog7"
        + "|Furniture31_Dog10,Dog10,Dog7|Furniture32_Dog11,Dog1"
        + "|Furniture33_Dog11,Dog3,Dog3|Furniture34_Dog11,Dog7"
        + "|Furniture35_Dog12,Dog12|Furniture36_Dog12,Dog12,Dog12"
        + "|end";

    /// <summary>
    /// Values are SBattle_Client_Unit.TUnit records parsed from tUnitDatasStr, which uses the same
    /// header-and-end layout.
    /// </summary>
    public static Hashtable hashUnitNameAndTUnit;
    public static string tUnitDatasStr = "unitName_maxHp_hp_atk_def_roundIntervalInt_beforeAttackRound|"
        + "Dog1_10_10_1_1_10_10|Dog2_20_20_2_1_10_10|Dog3_30_30_3_1_9_10"
        + "|Dog4_50_50_4_1_9_10|Dog5_70_70_5_1_8_10|Dog6_100_100_6_1_8_10"
        + "|Dog7_110_110_7_1_7_10|Dog8_130_130_8_1_7_10|Dog9_150_150_9_1_6_10"
        + "|Dog10_170_170_10_1_6_10|Dog11_200_200_11_1_5_10|Dog12_250_250_12_1_5_10"
        + "|end";

    public static string currentRoomName = "None";

    /// <summary>
    /// Cats are moved into this list by FitOnCat and back out by DisboardCat.
    /// </summary>
    public static List<TCat> listUpTCat;
    /// <summary>
    /// AddCat places new cats here, and FitOnCat draws from it.
    /// </summary>
    public static List<TCat> listDownTCat;
    /// <summary>
    /// Rooms already opened by OpenRoom, saved under the key "listOpenTRoom".
    /// </summary>
    public static List<TRoom> listOpenTRoom;
    /// <summary>
    /// Neighbours of opened rooms, whose furniture UnlockFightRoomFurniture counts up. They are
    /// saved under "listFightTRoom".
    /// </summary>
    public static List<TRoom> listFightTRoom;

    private static int ownCatGold;

    public static string shopDatasStr = "Cat_Cat1_CatGold:0|Cat_Cat2_CatGold:20"
        + "|Cat_Cat3_CatGold:100|Cat_Cat4_CatGold:200"
        + "|Cat_Cat5_CatGold:300|Cat_Cat6_CatGold:500";

    /// <summary>
    /// Index into the current fight room's comma-separated furniture names, read by the battle box
    /// to show the furniture name.
    /// </summary>
    public static int currentFurnitureListIndex;



    /// <summary>
    /// Every set is saved immediately and refreshes the house box gold text. Because ToSave does
    /// nothing until isNewGame is "false", the set inside ToNew is only persisted by the later full
    /// save.
    /// </summary>
    public static int catGold {
        set {
            ownCatGold = value;
            ToSave("catGold");

            AManage_Box boxC = SManage_Box.GetBoxC((int)MiveVik_Client.EBox.CManage_Client_Box_House);
            if (boxC != null)
            {
                // Reads back through the getter, so the text shows the value just stored.
                boxC.textC.SetTextContent((int)CManage_Client_Box_House.ETextName.CatGoldText, SData_Client.catGold.ToString());
            }
        }
        get {
            return ownCatGold;
        }
    }

    public static void ToInit(string theTCatDatasStr, string theTRoomDatasStr, string theTFurnitureDatasStr, string theTUnitDatasStr)
    {
        hashCatNameAndTCat = new Hashtable();
        // The header at index 0 and "end" at the last index are skipped in every table. A repeated
        // name makes Hashtable.Add throw.
        string[] tCatDatasStrs = theTCatDatasStr.Split('|');
        int theIndex = 0;
        foreach (string tCatDatasStr in tCatDatasStrs)
        {
            if (theIndex != 0 && theIndex != tCatDatasStrs.Length - 1)
            {
                TCat curT = new TCat(tCatDatasStr);
                hashCatNameAndTCat.Add(curT.catName, curT);
            }
            theIndex++;
        }

        hashRoomNameAndTRoom = new Hashtable();
        string[] tRoomDatasStrs = theTRoomDatasStr.Split('|');
        theIndex = 0;
        foreach (string tRoomDatasStr in tRoomDatasStrs)
        {
            if (theIndex != 0 && theIndex != tRoomDatasStrs.Length - 1)
            {
                TRoom curT = new TRoom(tRoomDatasStr);
                hashRoomNameAndTRoom.Add(curT.roomName, curT);
            }
            theIndex++;
        }

        hashFurnitureNameAndTFurniture = new Hashtable();
        string[] tFurnitureDatasStrs = theTFurnitureDatasStr.Split('|');
        theIndex = 0;
        foreach (string tFurnitureDatasStr in tFurnitureDatasStrs)
        {
            if (theIndex != 0 && theIndex != tFurnitureDatasStrs.Length - 1)
            {
                TFurniture curT = new TFurniture(tFurnitureDatasStr);
                hashFurnitureNameAndTFurniture.Add(curT.furnitureName, curT);
            }
            theIndex++;
        }

        hashUnitNameAndTUnit = new Hashtable();
        string[] tUnitDatasStrs = theTUnitDatasStr.Split('|');
        theIndex = 0;
        foreach (string tUnitDatasStr in tUnitDatasStrs)
        {
            if (theIndex != 0 && theIndex != tUnitDatasStrs.Length - 1)
            {
                SBattle_Client_Unit.TUnit curT = new SBattle_Client_Unit.TUnit(tUnitDatasStr);
                hashUnitNameAndTUnit.Add(curT.unitName, curT);
            }
            theIndex++;
        }

        // The lists are created before ToNew or ToLoad runs, since both only add to them.
        listUpTCat = new List<TCat>();
        listDownTCat = new List<TCat>();
        listOpenTRoom = new List<TRoom>();
        listFightTRoom = new List<TRoom>();

        // Any value other than "false", including the empty string PlayerPrefs returns for a
        // missing key, starts a new game. ToNew's own saves return early because the flag is not
        // yet set, so the flag is written first and ToSave("-1") then stores everything.
        if (PlayerPrefs.GetString("isNewGame") != "false")
        {
            ToNew();
            PlayerPrefs.SetString("isNewGame", "false");
            ToSave("-1");
        }
        else
        {
            // Any exception during loading falls back to a new game. The flag is already "false"
            // at this point, so ToNew's saves are written as well.
            try
            {
                ToLoad();
            }
            catch
            {
                // Drops what loaded before the failure, so the fallback is a new game.
                listUpTCat.Clear();
                listDownTCat.Clear();
                listOpenTRoom.Clear();
                listFightTRoom.Clear();
                ToNew();
                ToSave("-1");
                PlayerPrefs.SetString("isNewGame", "false");
            }
        }

        GameObject dataObj = new GameObject();
        dataObj.AddComponent<CData_Client>();
    }

    /// <summary>
    /// A new game starts with Cat1 in listDownTCat, Room0 opened and 10 gold.
    /// </summary>
    public static void ToNew()
    {
        AddCat("Cat1");
        OpenRoom("Room0");
        catGold = 10;
    }

    public static void ToLoad()
    {
        string listUpTCatStr = PlayerPrefs.GetString("listUpTCat");
        string listDownTCatStr = PlayerPrefs.GetString("listDownTCat");
        string listOpenTRoomStr = PlayerPrefs.GetString("listOpenTRoom");
        string listFightTRoomStr = PlayerPrefs.GetString("listFightTRoom");

        // Gold is parsed before any list is filled, so a missing or non-numeric value throws and
        // ToInit starts a new game with no partial lists. A missing list key also throws, because
        // its empty string parses into a record with too few parts. This local ownCatGold shadows
        // the static field.
        int ownCatGold = int.Parse(PlayerPrefs.GetString("catGold"));

        string[] listsStr = listUpTCatStr.Split('|');
        foreach (string listStr in listsStr)
        {
            // The "-1" placeholder for an empty list adds no record.
            if (listStr != "-1")
            {
                listUpTCat.Add(new TCat(listStr));
            }
        }

        listsStr = listDownTCatStr.Split('|');
        foreach (string listStr in listsStr)
        {
            if (listStr != "-1")
            {
                listDownTCat.Add(new TCat(listStr));
            }
        }

        listsStr = listOpenTRoomStr.Split('|');
        foreach (string listStr in listsStr)
        {
            if (listStr != "-1")
            {
                listOpenTRoom.Add(new TRoom(listStr));
            }
        }

        listsStr = listFightTRoomStr.Split('|');
        foreach (string listStr in listsStr)
        {
            if (listStr != "-1")
            {
                listFightTRoom.Add(new TRoom(listStr));
            }
        }

        // Setting through the property saves the gold and refreshes the house gold text.
        catGold = ownCatGold;
    }

    public static void ToSave(string thePropertyName)
    {
        // Nothing is saved until the new-game flag reads "false".
        if (PlayerPrefs.GetString("isNewGame") != "false")
        {
            return;
        }

        // "-1" saves every list and the gold; any other name saves only that one entry.
        if (thePropertyName == "listUpTCat" || thePropertyName == "-1")
        {
            string listUpTCatStr = string.Empty;
            foreach (TCat curT in listUpTCat)
            {
                if (listUpTCatStr != string.Empty)
                {
                    listUpTCatStr += "|";
                }
                // Records are joined with '|', so two cats give "Cat1_10_2_2_7|Cat2_20_2_2_7".
                listUpTCatStr += curT.GetTStr();
            }

            if (listUpTCatStr == string.Empty)
            {
                listUpTCatStr = "-1";
            }

            // A key is written only when the stored string differs.
            if (PlayerPrefs.GetString("listUpTCat") != listUpTCatStr)
            {
                PlayerPrefs.SetString("listUpTCat", listUpTCatStr);
            }
        }

        if (thePropertyName == "listDownTCat" || thePropertyName == "-1")
        {
            string listDownTCatStr = string.Empty;
            foreach (TCat curT in listDownTCat)
            {
                if (listDownTCatStr != string.Empty)
                {
                    listDownTCatStr += "|";
                }
                listDownTCatStr += curT.GetTStr();
            }

            if (listDownTCatStr == string.Empty)
            {
                listDownTCatStr = "-1";
            }

            if (PlayerPrefs.GetString("listDownTCat") != listDownTCatStr)
            {
                PlayerPrefs.SetString("listDownTCat", listDownTCatStr);
            }
        }

        if (thePropertyName == "listOpenTRoom" || thePropertyName == "-1")
        {
            string listOpenTRoomStr = string.Empty;
            foreach (TRoom curT in listOpenTRoom)
            {
                if (listOpenTRoomStr != string.Empty)
                {
                    listOpenTRoomStr += "|";
                }
                listOpenTRoomStr += curT.GetTStr();
            }

            if (listOpenTRoomStr == string.Empty)
            {
                listOpenTRoomStr = "-1";
            }

            if (PlayerPrefs.GetString("listOpenTRoom") != listOpenTRoomStr)
            {
                PlayerPrefs.SetString("listOpenTRoom", listOpenTRoomStr);
            }
        }

        if (thePropertyName == "listFightTRoom" || thePropertyName == "-1")
        {
            string listFightTRoomStr = string.Empty;
            foreach (TRoom curT in listFightTRoom)
            {
                if (listFightTRoomStr != string.Empty)
                {
                    listFightTRoomStr += "|";
                }
                listFightTRoomStr += curT.GetTStr();
            }

            if (listFightTRoomStr == string.Empty)
            {
                listFightTRoomStr = "-1";
            }

            if (PlayerPrefs.GetString("listFightTRoom") != listFightTRoomStr)
            {
                PlayerPrefs.SetString("listFightTRoom", listFightTRoomStr);
            }
        }

        if (thePropertyName == "catGold" || thePropertyName == "-1")
        {
            string ownCatGoldStr = catGold.ToString();

            if (PlayerPrefs.GetString("catGold") != ownCatGoldStr)
            {
                PlayerPrefs.SetString("catGold", ownCatGoldStr);
            }
        }
    }

    /// <summary>
    /// Linear search for the first cat with that name, returning -1 when there is none.
    /// </summary>
    public static int GetUpCatListIndex(string theCatNameStr)
    {
        int ListIndex = -1;

        int currentIndex = 0;
        foreach (TCat curT in listUpTCat)
        {
            if (curT.catName == theCatNameStr)
            {
                ListIndex = currentIndex;
                break;
            }
            currentIndex++;
        }

        return ListIndex;
    }

    public static int GetDownCatListIndex(string theCatNameStr)
    {
        int ListIndex = -1;

        int currentIndex = 0;
        foreach (TCat curT in listDownTCat)
        {
            if (curT.catName == theCatNameStr)
            {
                ListIndex = currentIndex;
                break;
            }
            currentIndex++;
        }

        return ListIndex;
    }

    public static int GetOpenRoomListIndex(string theRoomNameStr)
    {
        int ListIndex = -1;

        int currentIndex = 0;
        foreach (TRoom curT in listOpenTRoom)
        {
            if (curT.roomName == theRoomNameStr)
            {
                ListIndex = currentIndex;
                break;
            }
            currentIndex++;
        }

        return ListIndex;
    }

    /// <summary>
    /// Same search over fight rooms. OpenRoom uses it to avoid adding a neighbour twice, and the
    /// battle box uses it to find the current room.
    /// </summary>
    public static int GetFightRoomListIndex(string theRoomNameStr)
    {
        int ListIndex = -1;

        int currentIndex = 0;
        foreach (TRoom curT in listFightTRoom)
        {
            if (curT.roomName == theRoomNameStr)
            {
                ListIndex = currentIndex;
                break;
            }
            currentIndex++;
        }

        return ListIndex;
    }

    /// <summary>
    /// Nothing is added once three cats sit in listDownTCat, and an unknown name is ignored.
    /// Unboxing the Hashtable value copies the record, so later changes to the list entry leave the
    /// table unchanged.
    /// </summary>
    public static void AddCat(string theCatNameStr)
    {
        if (listDownTCat.Count >= 3)
        {
            return;
        }

        if (hashCatNameAndTCat.ContainsKey(theCatNameStr))
        {
            listDownTCat.Add((TCat)hashCatNameAndTCat[theCatNameStr]);
            ToSave("listDownTCat");
        }
    }

    /// <summary>
    /// Moves a cat from listDownTCat to listUpTCat unless three are already up. An index of -1 is
    /// ignored, and other out-of-range indexes throw. The cat is added before it is removed, and
    /// each list is saved right after its change.
    /// </summary>
    public static void FitOnCat(int theListIndex)
    {
        if (listUpTCat.Count >= 3)
        {
            return;
        }

        if (theListIndex != -1)
        {
            listUpTCat.Add(listDownTCat[theListIndex]);
            ToSave("listUpTCat");
            listDownTCat.RemoveAt(theListIndex);
            ToSave("listDownTCat");
        }
    }

    /// <summary>
    /// The reverse move, refused while four cats are already in listDownTCat.
    /// </summary>
    public static void DisboardCat(int theListIndex)
    {
        if (listDownTCat.Count >= 4)
        {
            return;
        }

        if (theListIndex != -1)
        {
            listDownTCat.Add(listUpTCat[theListIndex]);
            ToSave("listDownTCat");
            listUpTCat.RemoveAt(theListIndex);
            ToSave("listUpTCat");
        }
    }

    /// <summary>
    /// Unknown names do nothing. Each neighbour that is a known room and not yet in listFightTRoom
    /// is added, so for Room4 the list "Room3,Room7" adds both unless they are already present.
    /// </summary>
    public static void OpenRoom(string theRoomNameStr)
    {
        if (hashRoomNameAndTRoom.ContainsKey(theRoomNameStr))
        {
            TRoom tempT = (TRoom)hashRoomNameAndTRoom[theRoomNameStr];
            listOpenTRoom.Add(tempT);
            ToSave("listOpenTRoom");

            string[] otherRoomNames = tempT.otherRoomNamesStr.Split(',');
            foreach (string otherRoomName in otherRoomNames)
            {
                if (GetFightRoomListIndex(otherRoomName) == -1 && hashRoomNameAndTRoom.ContainsKey(otherRoomName))
                {
                    listFightTRoom.Add((TRoom)hashRoomNameAndTRoom[otherRoomName]);
                    ToSave("listFightTRoom");
                }
            }

            // The house box, when it exists, redraws its room list.
            AManage_Box boxC = SManage_Box.GetBoxC((int)MiveVik_Client.EBox.CManage_Client_Box_House);
            if (boxC != null)
            {
                boxC.ToRefreshLayout((int)CManage_Client_Box_House.ELayoutName.RoomListRefresh);
            }
        }
    }

    /// <summary>
    /// Each call unlocks one furniture piece in a fight room and pays 10 gold. On the last piece,
    /// the room is opened and 50 gold is paid instead. For a room with three pieces and two
    /// unlocked, the count reaches 3, so OpenRoom runs and gold rises by 50.
    /// </summary>
    public static void UnlockFightRoomFurniture(string theRoomNameStr)
    {
        int ListIndex = GetFightRoomListIndex(theRoomNameStr);
        if (ListIndex != -1)
        {
            // TRoom is a struct, so tempT is a copy; only the write-back below keeps the new
            // count.
            TRoom tempT = listFightTRoom[ListIndex];
            int maxFurnitureCount = tempT.furnitureNamesStr.Split(',').Length;
            // A room that is already full changes nothing, but it is still written back and saved.
            if (tempT.currentFurnitureCount != maxFurnitureCount)
            {
                tempT.currentFurnitureCount++;
                if (tempT.currentFurnitureCount == maxFurnitureCount)
                {
                    OpenRoom(theRoomNameStr);
                    catGold += 50;
                }
                else
                {
                    catGold += 10;
                }
            }
            listFightTRoom[ListIndex] = tempT;
            ToSave("listFightTRoom");

            // The room box, when it exists, redraws its furniture list.
            AManage_Box boxC = SManage_Box.GetBoxC((int)MiveVik_Client.EBox.CManage_Client_Box_Room);
            if (boxC != null)
            {
                boxC.ToRefreshLayout((int)CManage_Client_Box_Room.ELayoutName.FurnitureListRefresh);
            }
        }
    }
}
