/*
 * Tests the asset update classes by running their coroutines on the test thread. Step advances a
 * routine and, whenever it yields a WWW, polls until the download is done. Bundle builds zip
 * archives in memory that the tests serve or write out as asset bundles. Serve sends them over
 * HTTP from a background thread, and Png builds small image bytes with a chosen width and height.
 * Each test calls Host.FreshPrefs and then sets static fields on the asset classes before running
 * them, so the tests share and reset that static state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The asset update (001_part) from a caller: the caller steps each coroutine as Unity would,
/// waiting on each WWW it yields. Downloads come from a server the test runs on 127.0.0.1.
/// </summary>
public class AssetTests
{
    /// <summary>
    /// Yields that are not a WWW, such as null, are passed over at once. The callback runs once per
    /// 2 ms poll, which lets a test sample progress while a download is under way.
    /// </summary>
    private static void Step(IEnumerator theRoutine, Action theWhileWaiting = null)
    {
        while (theRoutine.MoveNext())
        {
            WWW www = theRoutine.Current as WWW;
            while (www != null && !www.isDone)
            {
                if (theWhileWaiting != null) theWhileWaiting();
                Thread.Sleep(2);
            }
        }
    }

    private static byte[] Bundle(params (string name, byte[] bytes)[] theEntries)
    {
        MemoryStream data = new MemoryStream();
        // The third argument leaves the MemoryStream open after the archive is disposed. The
        // archive must be disposed before ToArray so that the finished zip is written to the
        // stream.
        using (ZipArchive zip = new ZipArchive(data, ZipArchiveMode.Create, true))
        {
            foreach ((string name, byte[] bytes) in theEntries)
            {
                using (Stream stream = zip.CreateEntry(name).Open()) stream.Write(bytes, 0, bytes.Length);
            }
        }
        return data.ToArray();
    }

    /// <summary>Serves the files by path on 127.0.0.1, each sent in 16 pieces a little apart; other paths get 404.</summary>
    private static string Serve(Dictionary<string, byte[]> theFiles)
    {
        // Port 0 lets the system pick a free port. The probe is stopped so that HttpListener can
        // bind the same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string prefix = "http://127.0.0.1:" + port + "/";
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // GetContext throws once the listener is stopped, and the thread then ends.
                try { context = listener.GetContext(); } catch { return; }
                byte[] file;
                // The key is the URL's absolute path, so the dictionary keys begin with a slash,
                // as in "/Dll.assetbundle".
                if (!theFiles.TryGetValue(context.Request.Url.AbsolutePath, out file)) context.Response.StatusCode = 404;
                else
                {
                    context.Response.ContentLength64 = file.Length;
                    // The +1 keeps the piece size above zero for files shorter than 16 bytes. For
                    // example, 200000 bytes gives pieces of 12501, so the file goes out in 16
                    // writes. The 10 ms pause between flushes keeps a download in progress long
                    // enough for progress to be sampled.
                    int piece = file.Length / 16 + 1;
                    for (int at = 0; at < file.Length; at += piece)
                    {
                        context.Response.OutputStream.Write(file, at, Math.Min(piece, file.Length - at));
                        context.Response.OutputStream.Flush();
                        Thread.Sleep(10);
                    }
                }
                // Closing ends the response in both the 404 case and the found case.
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return prefix;
    }

    private static byte[] Png(int theWidth, int theHeight)
    {
        // The rest of the 33 zero-filled bytes stays zero. Width and height are stored in two
        // bytes each, high byte first. For example, 64 gives png[18]=0 and png[19]=64, so values
        // above 65535 lose their upper bits.
        byte[] png = new byte[33];
        new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82 }.CopyTo(png, 0);
        png[18] = (byte)(theWidth >> 8); png[19] = (byte)theWidth;
        png[22] = (byte)(theHeight >> 8); png[23] = (byte)theHeight;
        return png;
    }

    [Fact]
    public void VersionCheckComparesTheNewMajorWithTheSavedOne()
    {
        Host.FreshPrefs();
        SAsset_Check.newVersionByes = Encoding.UTF8.GetBytes("2,100");
        // The first case writes no file and so relies on no Version.txt being present. "2,90"
        // against "2,100" expects false, so only the number before the comma decides.
        foreach ((string saved, bool isNew) in new[] { ((string)null, true), ("1,90", true), ("2,90", false) })
        {
            if (saved != null) File.WriteAllText(Path.Combine(Application.persistentDataPath, "Version.txt"), saved);
            // Both flags are reset on each pass so that every assertion reflects only that pass.
            SAsset_Check.isNewVersion = false;
            SAsset_Check.isHadCheckVersion = false;
            Step(SAsset_Check.LoadAndCheck());
            Assert.True(SAsset_Check.isHadCheckVersion);
            Assert.Equal(isNew, SAsset_Check.isNewVersion);
        }
    }

    [Fact]
    public void CopyDownloadsBothBundlesThenWritesTheVersionAndAFailureKeepsTheOld()
    {
        Host.FreshPrefs();
        byte[] dll = Bundle(("DllClassInfo.txt", Encoding.UTF8.GetBytes("A")));
        // 200000 bytes from seed 1 make the download span several pieces, so a progress value
        // strictly between 0 and 100 can be observed.
        byte[] resources = new byte[200000];
        new System.Random(1).NextBytes(resources);
        string server = Serve(new Dictionary<string, byte[]> { { "/Dll.assetbundle", dll }, { "/Resources.assetbundle", resources } });
        SAsset_Check.newVersionByes = Encoding.UTF8.GetBytes("3,210");
        SAsset_Check.isNewVersion = true;
        SAsset.isDownError = false;
        SAsset_Copy.dllUrl = server + "Dll.assetbundle";
        SAsset_Copy.resourcesUrl = server + "Resources.assetbundle";
        List<int> progress = new List<int>();
        Step(SAsset_Copy.LoadAndCopy(), () => progress.Add(SAsset_Www.wwwProgress));
        Assert.False(SAsset.isDownError);
        Assert.True(SAsset_Copy.isHadCopyAsset);
        Assert.Equal(dll, File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Dll.assetbundle")));
        Assert.Equal(resources, File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Resources.assetbundle")));
        Assert.Equal("3,210", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Version.txt")));
        Assert.Contains(progress, p => p > 0 && p < 100);

        // The second run asks for a path that the server answers with 404. The run must set
        // isDownError and leave Version.txt at "3,210", so the version is written only after both
        // downloads succeed.
        SAsset_Check.newVersionByes = Encoding.UTF8.GetBytes("4,220");
        SAsset_Copy.resourcesUrl = server + "Missing.assetbundle";
        Step(SAsset_Copy.LoadAndCopy());
        Assert.True(SAsset.isDownError);
        Assert.Equal("3,210", File.ReadAllText(Path.Combine(Application.persistentDataPath, "Version.txt")));
        // The flag is reset because it is static and would otherwise carry over into later tests.
        SAsset.isDownError = false;
    }

    [Fact]
    public void DllLoadsItsAssemblyAndClassListAndFixedClassesComeFromTheCaller()
    {
        Host.FreshPrefs();
        // The bytes of UnityEngine.dll from the test output folder serve as the bundled assembly.
        // NotSame then shows that the mapped type came from a newly loaded copy and not from the
        // assembly the tests already reference.
        byte[] assembly = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "UnityEngine.dll"));
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "Dll.assetbundle"),
            Bundle(("Dll.bytes", assembly), ("DllClassInfo.txt", Encoding.UTF8.GetBytes("UnityEngine.Vector3,UnityEngine.Color"))));
        Step(SAsset_Dll.LoadDll());
        Assert.True(SAsset_Dll.isHadLoadDll);
        Assert.Equal(2, SAsset_Dll.hashDynamicClassNameAndClassC.Count);
        Type vector = (Type)SAsset_Dll.hashDynamicClassNameAndClassC["UnityEngine.Vector3"];
        Assert.Equal("UnityEngine.Vector3", vector.FullName);
        Assert.NotSame(typeof(Vector3).Assembly, vector.Assembly);

        SAsset_Dll.InitFixedClassC();
        Assert.Same(typeof(AssetTests), SAsset_Dll.hashFixedClassNameAndClassC["AssetTests"]);
        Assert.False(SAsset_Dll.hashFixedClassNameAndClassC.ContainsKey("SData_Client"));
    }

    [Fact]
    public void ResourcesMapTheirViewsMaterialsTexturesAndClipsByName()
    {
        Host.FreshPrefs();
        // Of the six entries, four are expected in the map, keyed by file name without the
        // extension. Panel.png and Panel.prefab share a name and must end up as one GameObject
        // entry, and Notes.txt must be left out.
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "Resources.assetbundle"), Bundle(
            ("Panel.png", Png(8, 8)), ("Panel.prefab", Encoding.UTF8.GetBytes("Panel\n  Button pos=1,2 Image Button\n")), ("Skin.mat", new byte[0]),
            ("Back.png", Png(64, 32)), ("Click.wav", new byte[44]), ("Notes.txt", Encoding.UTF8.GetBytes("not mapped"))));
        Step(SAsset_Resources.LoadResources());
        Assert.True(SAsset_Resources.isHadLoadResources);
        Hashtable assets = SAsset_Resources.hashDynamicAssetNameAndAsset;
        Assert.Equal(4, assets.Count);
        Assert.Equal("Button", ((GameObject)assets["Panel"]).transform.GetChild(0).name);
        Assert.IsType<Material>(assets["Skin"]);
        Assert.Equal(64, ((Texture2D)assets["Back"]).width);
        Assert.Equal(32, ((Texture2D)assets["Back"]).height);
        Assert.IsType<AudioClip>(assets["Click"]);

        // Ui.png is placed under Resources/Images in the output folder before InitFixedAsset runs.
        // The finally block removes the folder even if the call throws.
        string sameName = Path.Combine(AppContext.BaseDirectory, "Resources", "Images", "Ui.png");
        Directory.CreateDirectory(Path.GetDirectoryName(sameName));
        File.WriteAllBytes(sameName, Png(8, 8));
        try { SAsset_Resources.InitFixedAsset(); }
        finally { Directory.Delete(Path.GetDirectoryName(sameName), true); }
        Assert.IsType<GameObject>(SAsset_Resources.hashFixedAssetNameAndAsset["CManage_Client_Box_House"]);
        Assert.Equal(14, SAsset_Resources.hashFixedAssetNameAndAsset.Count);
    }

    [Fact]
    public void WwwPathsPointAtTheStreamingAndPersistentFolders()
    {
        Host.FreshPrefs();
        Assert.Equal("file://" + Application.streamingAssetsPath, SAsset.wwwStreamingPath);
        Assert.Equal("file:///" + Application.persistentDataPath, SAsset.wwwPersistentPath);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "Version.txt"), "5,1");
        // No wait is needed here: a file WWW is read at construction, so bytes, or an error for a
        // missing file, are available at once.
        WWW www = new WWW(SAsset.wwwPersistentPath + "/Version.txt");
        Assert.Null(www.error);
        Assert.Equal("5,1", Encoding.UTF8.GetString(www.bytes));
        Assert.NotNull(new WWW(SAsset.wwwStreamingPath + "/None.txt").error);
    }
}
