/*
 * Keeps several message logs, each selected by an int index. Each log is one newline-joined string
 * with a line limit for saving (default 100) and one for showing (default 5), held in three
 * parallel lists. Every public method first grows all three lists with defaults up to the index,
 * so any index not below zero is usable without setup. GetMessageStr(false) returns only the
 * newest lines with newMessageStartStr appended.
 */
using System.Collections.Generic;

/// <summary>
/// 信息管理
/// </summary>
public class SManage_Message
{
    /// <summary>
    /// 信息开始Str
    /// </summary>
    public static string newMessageStartStr = "";

    /// <summary>
    /// 当前信息Str索引
    /// </summary>
    public static int currentEMessageStrInt = 0;

    /// <summary>
    /// 最大显示长度
    /// </summary>
    private static List<int> listMaxShowLenght = new List<int>();

    /// <summary>
    /// 最大保存长度
    /// </summary>
    private static List<int> listMaxSaveLenght = new List<int>();

    /// <summary>
    /// 信息
    /// </summary>
    private static List<string> listMessageStr = new List<string>();

    /// <summary>
    /// 初始化
    /// </summary>
    public static void ToReset()
    {
        // All three lists are replaced together, which keeps them the same length; the growth
        // loops count only the first list.
        listMaxShowLenght = new List<int>();
        listMaxSaveLenght = new List<int>();
        listMessageStr = new List<string>();
    }

    /// <summary>
    /// 设置最大显示长度
    /// </summary>
    /// <param name="theIndex">信息索引</param>
    /// <param name="theShowLenght">显示长度</param>
    public static void SetMaxShowLenght(int theIndex, int theShowLenght)
    {
        while (listMaxShowLenght.Count <= theIndex)
        {
            listMaxShowLenght.Add(5);
            listMaxSaveLenght.Add(100);
            listMessageStr.Add("");
        }
        listMaxShowLenght[theIndex] = theShowLenght;
    }

    /// <summary>
    /// 设置最大保存长度
    /// </summary>
    /// <param name="theIndex">信息索引</param>
    /// <param name="theSaveLenght">保存长度</param>
    public static void SetMaxSaveLenght(int theIndex, int theSaveLenght)
    {
        while (listMaxShowLenght.Count <= theIndex)
        {
            listMaxShowLenght.Add(5);
            listMaxSaveLenght.Add(100);
            listMessageStr.Add("");
        }
        listMaxSaveLenght[theIndex] = theSaveLenght;
    }

    /// <summary>
    /// 添加信息Str
    /// </summary>
    /// <param name="theIndex">信息索引</param>
    /// <param name="theMessageStr">信息Str</param>
    public static void AddMessageStr(int theIndex, string theMessageStr)
    {
        while (listMaxShowLenght.Count <= theIndex)
        {
            listMaxShowLenght.Add(5);
            listMaxSaveLenght.Add(100);
            listMessageStr.Add("");
        }
        //新Str
        string newMessageStr = "";
        string[] subMessageStrs = listMessageStr[theIndex].Split(new char[] { '\n' });
        // At the limit, exactly one line, the oldest, is dropped per call. Trace with limit 3: ""
        // → "\na" → "\na\nb" → (3 parts, drop the leading empty one) "a\nb\nc". The first add
        // leaves an empty leading line that counts toward the limit.
        if (subMessageStrs.Length >= listMaxSaveLenght[theIndex])
        {
            for (int num = 0; num <= subMessageStrs.Length - 1; num++)
            {
                if (num != 0)
                {
                    // Empty lines at the front of the kept part add no separator, so they vanish
                    // in the rebuild.
                    if (newMessageStr != "")
                        newMessageStr += "\n";
                    newMessageStr += subMessageStrs[num];
                }
            }
        }
        else newMessageStr = listMessageStr[theIndex];
        listMessageStr[theIndex] = newMessageStr + "\n" + theMessageStr;
    }

    /// <summary>
    /// 获取信息Str(注:true-返回完整倍增信息Str|false-返回截取信息Str)
    /// </summary>
    public static string GetMessageStr(int theIndex, bool theIsAll)
    {
        //返回信息Str
        string resultStr = "";
        while (listMaxShowLenght.Count <= theIndex)
        {
            listMaxShowLenght.Add(5);
            listMaxSaveLenght.Add(100);
            listMessageStr.Add("");
        }
        if (theIsAll)
        {
            // The full text keeps the leading newline left by the first add.
            resultStr = listMessageStr[theIndex];
        }
        else
        {
            //这里要去掉列表前面多余的信息，避免信息超出框体
            string[] subMessageStrs = listMessageStr[theIndex].Split(new char[] { '\n' });
            for (int num = 0; num <= subMessageStrs.Length - 1; num++)
            {
                // Keeps the last limit parts: with 8 parts and a limit of 5, num 3 to 7 pass.
                if (subMessageStrs.Length - num <= listMaxShowLenght[theIndex])
                {
                    if (resultStr != "")
                    {
                        resultStr += "\n";
                    }
                    resultStr += subMessageStrs[num];
                }
            }
            if (resultStr != "")
            {
                // The start marker is appended only when something is shown.
                resultStr += newMessageStartStr;
            }
        }
        return resultStr;
    }

    /// <summary>
    /// 设置信息Str
    /// </summary>
    /// <param name="theMessageStr"></param>
    public static void SetMessageStr(int theIndex, string theMessageStr)
    {
        while (listMaxShowLenght.Count <= theIndex)
        {
            listMaxShowLenght.Add(5);
            listMaxSaveLenght.Add(100);
            listMessageStr.Add("");
        }
        // Replaces the whole log without applying the save limit; later adds trim it one line at a
        // time.
        listMessageStr[theIndex] = theMessageStr;
    }
}
