/*
 * Static helpers shared by the game. They build asset bundle paths for persistent and streaming
 * storage, hash, copy and clear files, convert between DateTime and Unix seconds, format numbers,
 * size icons, draw random values, parse start options and look up config. Most methods stand
 * alone. The path properties build on each other: DataPath creates its folder on first use, and
 * DataResourcePath and GetAssetBundlePath append to it. The start-option methods share
 * StartOptionsDict, so SetStartOptions must run before GetStartOption can return anything but its
 * default.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Linq;

public class Util
{

    public const string BUNDLE_VARIANT = "ab";

    public const string BUNDLE_VARIANT_WITH_DOT = ".ab";


    /// <summary>
    /// The epoch that ConvertUnixTime and ConvertLocalTime count seconds from.
    /// </summary>
    public static DateTime BaseTime = new DateTime(1970, 1, 1);

    public const string ORIGIN_DIRECTORY_NAME = "Resources";

    public const string MANIFEST_ASSETBUNDLE_NAME = "Resources";

    public const string INIT_FILENAME = "init.txt";

    public const string VERSIONMANIFEST_FILENAME = "versionManifest.txt";

    public const string S_VERSIONMANIFEST_FILENAME = "serverVersionManifest.txt";

    public const string ZIP_FILENAME = "zip.txt";


    /// <summary>
    /// Caches for the two path properties, empty until each is first read.
    /// </summary>
    private static string mDataPath;
    private static string mDataResourcePath;



    public static string PlatformName
    {
        get
        {
            return "Android";
        }
    }

    public static string WWWFromStreamingAssetsPath
    {
        get
        {
            string basePath = string.Empty;
            RuntimePlatform platform = Application.platform;
            if (platform == RuntimePlatform.IPhonePlayer)
            {
                basePath = string.Format("file://{0}", Application.streamingAssetsPath);
            }
            else if (platform == RuntimePlatform.Android)
            {
                basePath = string.Format("jar:file://{0}!/assets", Application.dataPath);
            }
            else
            {
                basePath = string.Format("file:///{0}", Application.streamingAssetsPath);
            }
            return basePath;
        }
    }

    /// <summary>
    /// 获取数据根目录 Application.persistentDataPath
    /// </summary>
    public static string DataPath
    {
        get
        {
            // The first read builds persistentDataPath/PersistentData, normalizes it with
            // GetFullPath and creates the folder if it is missing. Later reads return the cached
            // string without checking the folder again.
            if (string.IsNullOrEmpty(mDataPath))
            {
                mDataPath = Path.GetFullPath(Application.persistentDataPath + "/PersistentData");
                if (!Directory.Exists(mDataPath))
                {
                    Directory.CreateDirectory(mDataPath);
                }
            }
            return mDataPath;
        }
    }

    public static string DataResourcePath
    {
        get
        {
            if (string.IsNullOrEmpty(mDataResourcePath))
            {
                // For example, DataPath followed by /Resources.
                mDataResourcePath = string.Format("{0}/{1}", DataPath, ORIGIN_DIRECTORY_NAME);
            }
            return mDataResourcePath;
        }
    }

    public static string GetAssetBundlePath(string fileName)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(DataResourcePath);
        sb.Append("/assetbundles/");
        sb.Append(fileName);
        return sb.ToString();
    }

    /// <summary>
    /// Builds streamingAssetsPath/Android/Resources/assetbundles/fileName. This is a plain path,
    /// not a URL like WWWFromStreamingAssetsPath.
    /// </summary>
    public static string GetAssetBundleStreamingAssetsPath(string fileName)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(Application.streamingAssetsPath);
        sb.Append("/");
        sb.Append(PlatformName);
        sb.Append("/");
        sb.Append(ORIGIN_DIRECTORY_NAME);
        sb.Append("/assetbundles/");
        sb.Append(fileName);
        return sb.ToString();
    }

    public static string GenerateFileMd5(string file)
    {
        try
        {
            // FileMode.Open throws if the file is missing. Any failure, that one included, is
            // rethrown as a plain Exception carrying only the original message.
            using (FileStream fs = new FileStream(file, FileMode.Open))
            {
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] fileMd5 = md5.ComputeHash(fs);
                fs.Close();

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < fileMd5.Length; i++)
                {
                    // x2 writes two lowercase hex digits per byte, so the 16-byte hash becomes a
                    // 32-character string.
                    sb.Append(fileMd5[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }
        catch (Exception e)
        {
            throw new Exception(string.Format("GenerateFileMd5 fail, error: {0}", e.Message));
        }
    }

    /// <summary>
    /// 清空文件夹
    /// </summary>
    /// <param name="source">文件目录</param>
    public static void ClearDirectory(string source)
    {
        // Deletes everything inside source but keeps source itself. It throws if source does not
        // exist.
        FileSystemInfo[] fileSystemInfos = new DirectoryInfo(source).GetFileSystemInfos();
        for (int i = 0, icount = fileSystemInfos.Length; i < icount; ++i)
        {
            FileSystemInfo fileSystemInfo = fileSystemInfos[i];
            if (fileSystemInfo is DirectoryInfo)
            {
                // Delete(true) removes the subfolder together with all its contents.
                DirectoryInfo directoryInfo = new DirectoryInfo(fileSystemInfo.FullName);
                directoryInfo.Delete(true);
            }
            else
            {
                File.Delete(fileSystemInfo.FullName);
            }
        }
    }

    //文件复制（文件搜索策略，将文件从一个目录复制到另一个目录）
    //desc：名称
    //from：源目录
    //to： 目标目录
    //include：包含的特殊文件
    //exclude：不包含的文件
    public static void CopyFiles(string desc, string from, string to, string include = "", string exclude = ".meta|.manifest", bool recursive = true)
    {
        // 需要复制的文件路径
        List<string> copyFilePath = new List<string>();
        copyFilePath.Clear();
        // The recursive branch already skips .meta files. The flat branch does not, so there only
        // the exclude list filters them out.
        if (recursive)
        {
            //1.递归拿所有文件的路径
            RecursivePath(from, copyFilePath);
        }
        else
        {
            var files = Directory.GetFiles(from);

            foreach (var file in files)
            {
                copyFilePath.Add(file.Replace('\\', '/'));
            }
        }

        if (copyFilePath.Count == 0)
            return;

        string[] includeArry = null;
        string[] excludeArry = null;
        if (!string.IsNullOrEmpty(include))
        {
            includeArry = include.Split(new char[] { '|' });
        }
        if (!string.IsNullOrEmpty(exclude))
        {
            excludeArry = exclude.Split(new char[] { '|' });
        }

        foreach (var filepath in copyFilePath)
        {
            // Patterns match anywhere in the full path through IndexOf, not as extensions. An
            // exclude of .meta therefore also skips a.metadata.txt. Include is checked first and
            // then exclude, so a path must pass both.
            if (includeArry != null)
            {
                bool match = false;
                foreach (var itemInclude in includeArry)
                {
                    if (filepath.IndexOf(itemInclude) >= 0)
                    {
                        match = true;
                        break;
                    }
                }
                if (!match)
                    continue;
            }

            if (excludeArry != null)
            {
                bool ex = false;
                foreach (var itemexclude in excludeArry)
                {
                    if (filepath.IndexOf(itemexclude) >= 0)
                    {
                        ex = true;
                        break;
                    }
                }

                if (ex)
                    continue;
            }

            // Every occurrence of from in the path is replaced, not only the leading one. from
            // must use forward slashes to match the collected paths.
            var dest = filepath.Replace(from, to);
            //2.文件目录路径
            var destDir = Path.GetDirectoryName(dest);
            //3.创建目录,如果目录不存在，则创建子目录
            if (!Directory.Exists(destDir))
            {
                Directory.CreateDirectory(destDir);
            }
            //4.复制文件
            if (File.Exists(dest))
                File.Delete(dest);
            File.Copy(filepath, dest, true);
        }
    }

    /// <summary>
    /// 注意：此List会清空后再添加递归過来的文件（不是添加）
    /// </summary> 递归获取目录下所有文件（不包括.meta文件）
    /// <param name="path"></param>
    public static List<string> RecursivePathGetFiles(string path)
    {
        // Returns a new list holding every non-.meta file under path, with forward slashes.
        List<string> fileList = new List<string>();
        fileList.Clear();

        RecursivePath(path, fileList);

        return fileList;
    }

    /// <summary>
    /// 注意：此List不会清空，会添加递归過来的文件（不是添加）
    /// </summary> 递归获取目录下所有文件（不包括.meta文件）
    /// <param name="path"></param>
    /// <param name="fileList"></param>
    private static void RecursivePath(string path, List<string> fileList)
    {
        // A folder's own files come before its subfolders' files, depth first. Only the exact,
        // case-sensitive extension .meta is skipped.
        var files = Directory.GetFiles(path);
        var dirs = Directory.GetDirectories(path);
        var count = files.Length;
        for (int i = 0; i < count; i++)
        {
            if (!Path.GetExtension(files[i]).Equals(".meta"))
            {
                fileList.Add(files[i].Replace('\\', '/'));
            }
        }

        count = dirs.Length;
        for (int i = 0; i < count; i++)
        {
            RecursivePath(dirs[i], fileList);
        }
    }

    /// <summary>
    /// 判断
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    public static bool isFloatZero(float val)//判断0值,float有误差不能直接用==0来判断
    {
        // With this tolerance, 1e-7 counts as zero and 1e-5 does not.
        if (Mathf.Abs(val) < 0.000001f)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void ClearMemory()
    {
        // UnloadUnusedAssets runs asynchronously, so GC.Collect here does not wait for it to
        // finish.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    /// <summary>
    /// 获得zip密码
    /// </summary>
    /// <returns></returns>
    public static string GetZipPass()
    {
        return "ZIP_PASSWORD";
    }

    /// <summary>
    /// 当前时间戳
    /// </summary>
    /// <returns></returns>
    public static long NowUnixTime()
    {
        // Seconds since BaseTime for the current moment.
        return ConvertUnixTime(System.DateTime.Now);
    }

    /// <summary>
    /// 将DateTime类型转换为Unix时间戳格式
    /// </summary>
    /// <param name="dateTime">时间</param>
    /// <returns>double</returns>
    public static long ConvertUnixTime(System.DateTime dateTime)
    {
        // Converts to UTC, then divides the tick difference by 10,000,000 ticks per second,
        // dropping the fraction. A UTC time 90.7 seconds after BaseTime gives 90.
        System.DateTime utcTime = TimeZone.CurrentTimeZone.ToUniversalTime(dateTime);
        return (utcTime.Ticks - Util.BaseTime.Ticks) / 10000000;
    }


    public static void SetParent(Transform child, Transform parent)
    {
        child.SetParent(parent);
        // After parenting, local position becomes zero and scale becomes one. Rotation is left as
        // it was.
        child.localPosition = Vector3.zero;
        child.localScale = Vector3.one;
    }

    public static System.DateTime ConvertLocalTime(long UnixTime)
    {
        // Starts from BaseTime shifted into the local time zone and adds UnixTime seconds at
        // 10,000,000 ticks each, so the result reads as local time.
        System.DateTime start = TimeZone.CurrentTimeZone.ToLocalTime(BaseTime);
        long ticks = UnixTime * 10000000;
        TimeSpan time = new TimeSpan(ticks);
        return start.Add(time);
    }

    public static string ToReadableNumber(float number)
    {
        string readableNumber = null;
        // Integer division truncates before the float step, so no rounding happens. 1234567 /
        // 10000 = 123, divided by 100 = 1.23, gives 1.23M. 1999 gives 1.99K. 1000 gives 1K,
        // because .## drops trailing zeros. Negative values and values from 1e12 up return null.
        if (number >= 0 && number < 1000)
        {
            readableNumber = ((int)number).ToString();
        }
        else if (number >= 1000 && number < 1000000)
        {
            readableNumber = string.Format("{0}K", ((int)number / 10 * 1f / 100f).ToString(".##"));
        }
        else if (number >= 1000000 && number < 1000000000)
        {
            readableNumber = string.Format("{0}M", ((int)number / 10000 * 1f / 100f).ToString(".##"));
        }
        else if (number >= 1000000000 && number < 1000000000000)
        {
            readableNumber = string.Format("{0}B", ((long)number / 10000000 * 1f / 100f).ToString(".##"));
        }
        return readableNumber;
    }

    public static string GetSpineAnimTypeBySellPrice(float sellPrice)
    {
        // 10 gives a, 10.5 gives b, and 100 gives c.
        if (sellPrice <= 10)
        {
            return "a";
        }
        else if (sellPrice < 100)
        {
            return "b";
        }
        else
        {
            return "c";
        }
    }

    public static void ScaleIcon(UnityEngine.UI.Image Icon, float destWidth, float destHeight)
    {
        //因为sprite.texture.width返回为UV2的宽，GetDataWidth则返回为像素点宽，需使用后者
        if (Icon.sprite.rect.height > Icon.sprite.rect.width)//高度>宽度，等比放大宽度
        {
            // Fits the sprite's pixel rect by its longer side. A 100x200 sprite with destHeight 80
            // gets width 80 / 2 = 40. A square sprite takes the else branch and becomes destWidth
            // on both sides.
            float ration = Icon.sprite.rect.height / Icon.sprite.rect.width;//等比  
            float width = destHeight / ration;
            Icon.GetComponent<RectTransform>().sizeDelta = new Vector2(width, destHeight);
        }
        else
        {
            float ration = Icon.sprite.rect.width / Icon.sprite.rect.height;//等比  
            float height = destWidth / ration;
            Icon.GetComponent<RectTransform>().sizeDelta = new Vector2(destWidth, height);
        }
    }



    private static int GetRandomSeed()
    {
        // Reversing the tick digits and keeping the first eight uses the fast-changing low digits.
        // Eight digits stay below int.MaxValue, so ToInt32 cannot overflow.
        char[] seedArr = System.DateTime.Now.Ticks.ToString().ToCharArray();
        System.Array.Reverse(seedArr);
        char[] interceptArr = seedArr.Take(8).ToArray();
        return System.Convert.ToInt32(new string(interceptArr));
    }

    static readonly System.Random rangeRandom = new System.Random(GetRandomSeed());

    /// <summary>
    /// 注意：这个方法取不到max值
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    /// <returns></returns>
    public static int Range(int min, int max)
    {
        // Draws from its own generator, seeded once from the clock, so calls in quick succession
        // differ and Unity's global random state is left alone. Range(1, 4) yields 1, 2 or 3.
        return rangeRandom.Next(min, max);
    }

    public static int RandomByWeight(int[] table)
    {
        // Builds cumulative bands of the form (min, max]. Weights {2, 3, 5} give bands 1-2, 3-5
        // and 6-10, and the draw runs from 1 to 10 inclusive, so index 1 wins 3 times in 10. A
        // zero weight gets an empty band and is never chosen. The result is -1 only when no band
        // matches, as with an empty table or all-zero weights.
        int[] min = new int[table.Length];
        int[] max = new int[table.Length];

        int totalPercent = 0;
        for (int i = 0; i < table.Length; i++)
        {
            min[i] = totalPercent;
            max[i] = totalPercent + table[i];
            totalPercent += table[i];
        }

        int random = UnityEngine.Random.Range(1, totalPercent + 1);

        for (int i = 0; i < min.Length; i++)
        {
            if (random > min[i] && random <= max[i])
            {
                return i;
            }
        }

        return -1;
    }



    private static Dictionary<string, string> StartOptionsDict = new Dictionary<string, string>();
    public static void SetStartOptions(string options)
    {
        // Input looks like a=1|b=2. Pieces without = are skipped, and text after a second = is
        // dropped, so x=1=2 stores 1. A repeated key keeps the last value. Later calls add to
        // earlier entries rather than replacing them.
        var list = options.Split(new char[] { '|' });
        foreach (var v in list)
        {
            var l1 = v.Split(new char[] { '=' });
            if (l1.Length >= 2)
            {
                StartOptionsDict[l1[0]] = l1[1];
            }
        }
    }

    public static string GetStartOption(string key, string defaultValue)
    {
        string result;
        if (StartOptionsDict.TryGetValue(key, out result))
        {
            return result;
        }
        return defaultValue;
    }
    /// <summary>
    /// 获取配置项
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public static string GetPConfigByKey(string key)
    {
        // Single throws unless exactly one config row has this key, so a missing or duplicated key
        // raises an exception rather than returning null.
        return Singleton<TableManager>.Instance.GetPConfigData().Where(p => p.key.Equals(key)).Single().value;
    }

    /// <summary>
    /// 打乱list字典
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="myList"></param>
    /// <returns></returns>
    public static List<T> ListRandom<T>(List<T> myList)
    {
        int randomValue = 0;
        T tempValue = default(T);//无限制类型的默认值
        // Shuffles the list in place by swapping each position with a randomly drawn index from
        // that position to the last, so every order is equally likely. The same list object is
        // returned.
        for (int i = 0; i < myList.Count; i++)
        {
            randomValue = UnityEngine.Random.Range(i, myList.Count);
            if (randomValue != i)
            {
                tempValue = myList[i];
                myList[i] = myList[randomValue];
                myList[randomValue] = tempValue;
            }
        }
        return myList;
    }


    /// <summary>
    /// 获取随机数：返回标准，取赋值Number个范围minNum-maxNum的不重复整数
    /// </summary>
    /// <param name="Number">1234567；这个数代表几个随机数</param>
    /// <param name="minNum">要取随机数的范围minNum到maxNum中的minNum</param>
    /// <param name="maxNum">要取随机数的范围minNum到maxNum中的maxNum</param>
    /// <returns> 会返回一个类似于 array[0]=3  array[1]=1   array[2]=4    array[3]=6   array[4]=5   array[5]=7   array[6]=2 可以取，Number为几，则数组几个值</returns>
    public static int[] GetRandomArray(int Number, int minNum, int maxNum)
    {
        int j;
        int[] b = new int[Number];
        // A repeated draw is retried by stepping i back, with maxNum included through the +1.
        // Number must not exceed maxNum - minNum + 1, or the loop never ends. Number 3 over 1 to 3
        // returns a permutation of 1, 2 and 3.
        for (int i = 0; i < Number; i++)//填充数组的几个值
        {
            int result = UnityEngine.Random.Range(minNum, maxNum + 1);

            int temp = 0;
            for (j = 0; j < i; j++)
            {
                if (b[j] == result)
                {
                    temp = temp + 1; break;
                }
            }
            if (temp == 0)
            {
                b[i] = result;
            }
            else
            {
                i = i - 1;
            }
        }
        return b;
    }

}
