/*
 * A single shared instance offers stateless helpers that each take their input and return a new
 * value without touching shared state. Number lists are parsed from bracketed text, joined with a
 * separator or wrapped as LitJson arrays. Dates convert to and from Unix seconds or milliseconds
 * counted from a local-time epoch, and second counts are formatted as countdown text. Text is
 * RSA-encrypted with an XML public key, in blocks when long, and decrypted with the matching
 * private key from GetKey.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using LitJson;
using UnityEngine;
using Random = UnityEngine.Random;
using DG.Tweening;

#region staticclass
public class StaticFunction
{
    /// <summary>
    /// Created on first access through Instance and reused for every later call.
    /// </summary>
    private static StaticFunction instance;

    public static StaticFunction Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new StaticFunction();
            }

            return instance;
        }
    }

    /// <summary>
    /// Private, so Instance is the only way to obtain an object.
    /// </summary>
    private StaticFunction()
    {
    }

    /// <summary>
    /// Drops the first and last characters (the brackets), splits on commas and parses each piece,
    /// so "[1,2,3]" gives 1, 2, 3; "[]" leaves one empty piece and int.Parse throws, and an empty
    /// string makes Remove throw.
    /// </summary>
    public List<int> getListIntFromString(string s)
    {
        List<int> li = new List<int>();
        var s2 = s.Remove(0, 1);
        var s3 = s2.Remove(s2.Length - 1, 1);
        var s1 = s3.Split(',');
        for (int i = 0; i < s1.Length; i++)
        {
            li.Add(int.Parse(s1[i]));
        }

        return li;
    }

    //从list装换为jsondata数组
    public JsonData GetJsonDataArrayFromList(List<int> list)
    {
        JsonData jd = new JsonData();
        jd.SetJsonType(JsonType.Array);
        for (int i = 0; i < list.Count; i++)
        {
            // Add appends a placeholder element so the index exists before the indexer assigns the
            // real value.
            jd.Add(i);
            jd[i] = list[i];
        }

        return jd;
    }


    //从list装换为jsondata数组
    public JsonData GetJsonDataArrayFromList(List<string> list)
    {
        JsonData jd = new JsonData();
        jd.SetJsonType(JsonType.Array);
        for (int i = 0; i < list.Count; i++)
        {
            jd.Add(i);
            jd[i] = list[i];
        }

        return jd;
    }

    public string JoinListWithChar(List<int> list, char ch)
    {
        // A null list yields an empty string; an empty list also does, since the loop never runs.
        if (list == null)
        {
            return "";
        }

        string temp = "";
        for (int i = 0; i < list.Count; i++)
        {
            // The last element gets no trailing separator, so [1,2,3] with ',' becomes "1,2,3".
            if (i == list.Count - 1)
            {
                temp = temp + list[i];
            }
            else
            {
                temp = temp + list[i] + ch.ToString();
            }
        }

        return temp;
    }


    public string JoinListWithChar(List<string> list, char ch)
    {
        string temp = "";
        for (int i = 0; i < list.Count; i++)
        {
            if (i == list.Count - 1)
            {
                temp = temp + list[i];
            }
            else
            {
                temp = temp + list[i] + ch.ToString();
            }
        }

        return temp;
    }


    public int ConvertDateTimeToInt(System.DateTime time)
    {
        // The epoch is shifted into local time, so the result counts seconds from local midnight
        // of 1970-01-01 rather than UTC.
        System.DateTime startTime =
            TimeZoneInfo.ConvertTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0), TimeZoneInfo.Local);
        // Ticks are 100 ns, so dividing by 10,000,000 gives whole seconds, truncated, then
        // narrowed to int.
        return (int) ((time.Ticks - startTime.Ticks) / 10000000);
    }

    public DateTime ConvertIntToDateTime(long timeStamp)
    {
        // Inverse of ConvertDateTimeToInt: takes seconds and adds them to the same local-time
        // epoch.
        DateTime dt = TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1), TimeZoneInfo.Local);
        long lTime = timeStamp * 10000000;
        TimeSpan toNow = new TimeSpan(lTime);
        return dt.Add(toNow);
    }

    public long ConvertDateTimeToLong(System.DateTime time)
    {
        DateTime startTime =
            TimeZoneInfo.ConvertTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0), TimeZoneInfo.Local);
        return (time.Ticks - startTime.Ticks) / 10000; //除10000调整为13位
    }

    public DateTime ConvertLongToDateTime(long timeStamp)
    {
        DateTime dt = TimeZoneInfo.ConvertTime(new DateTime(1970, 1, 1), TimeZoneInfo.Local);
        // Takes milliseconds, the inverse of ConvertDateTimeToLong; 1 ms is 10,000 ticks.
        long lTime = timeStamp * 10000;
        TimeSpan toNow = new TimeSpan(lTime);
        return dt.Add(toNow);
    }

    public string GetRemainTimeString(int remainTime)
    {
        // Negative counts show as "00:00:00".
        if (remainTime < 0)
        {
            remainTime = 0;
        }

        int hour = remainTime / 3600;
        // For 3725 seconds: hour 1, minute (3725-3600)/60 = 2, second 5, giving "01:02:05"; hours
        // are not capped at 24.
        int minute = (remainTime - hour * 3600) / 60;
        int second = remainTime % 60;
        string hourString = hour + "";
        if (hour < 10)
        {
            hourString = "0" + hour;
        }

        string minuteString = minute + "";
        if (minute < 10)
        {
            minuteString = "0" + minute;
        }

        string secondString = second + "";
        if (second < 10)
        {
            secondString = "0" + second;
        }

        return hourString + ":" + minuteString + ":" + secondString;
    }

    /// <summary>
    /// 没有小时显示
    /// </summary>
    /// <param name="remainTime"></param>
    /// <returns></returns>
    public string GetRemainTimeString2(long remainTime)
    {
        if (remainTime < 0)
        {
            remainTime = 0;
        }

        // Minutes are not capped at 59, so 3725 seconds gives "62:05".
        long minute = remainTime / 60;
        long second = remainTime % 60;
        string minuteString = minute + "";
        if (minute < 10)
        {
            minuteString = "0" + minute;
        }

        string secondString = second + "";
        if (second < 10)
        {
            secondString = "0" + second;
        }

        return minuteString + ":" + secondString;
    }

    public byte[] RSAEncrypt(byte[] data, string publicKey)
    {
        using (RSACryptoServiceProvider GetEncyption = new RSACryptoServiceProvider())
        {
            GetEncyption.FromXmlString(publicKey);
            // Passing false selects PKCS#1 v1.5 padding.
            byte[] inputEncryptionBytes = GetEncyption.Encrypt(data, false);
            return inputEncryptionBytes;
        }
    }

    /// <summary>
    /// RSA公钥加密方法
    /// </summary>
    /// <param name="strText">要加密的字符串</param>
    /// <param name="strPublicKey">公钥的值</param>
    /// <returns></returns>
    public string RSAEncrypt(string strText, string strPublicKey)
    {
        // The limit comes from the character count of the XML key string divided by 8, minus 11
        // for PKCS#1 v1.5 padding; a 415-character key gives 415/8 - 11 = 40.
        int MaxBlockSize = strPublicKey.Length / 8 - 11; //单块最大长度
        // This compares characters, while the encrypted data is UTF-8 bytes, which can be longer
        // for non-ASCII text.
        if (strText.Length <= MaxBlockSize)
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(strPublicKey);
                // Encoding.UTF8.GetBytes 中文转换成字节数组
                byte[] plainTextBArray = Encoding.UTF8.GetBytes(strText);
                return Convert.ToBase64String(rsa.Encrypt(plainTextBArray, false));
            }
        }
        else
        {
            using (MemoryStream msInput = new MemoryStream(Encoding.UTF8.GetBytes(strText)))
            using (MemoryStream msOutput = new MemoryStream())
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(strPublicKey);
                byte[] rawBytes = new byte[MaxBlockSize];
                int readLen = msInput.Read(rawBytes, 0, MaxBlockSize);
                // Each chunk of up to MaxBlockSize bytes is encrypted separately and the
                // ciphertexts are concatenated, then Base64-encoded as one string.
                while (readLen > 0)
                {
                    // The last read may be shorter, so only readLen bytes are copied to avoid
                    // encrypting stale bytes from the previous chunk.
                    byte[] temp = new byte[readLen];
                    Array.Copy(rawBytes, 0, temp, 0, readLen);
                    byte[] enBytes = rsa.Encrypt(temp, false);
                    msOutput.Write(enBytes, 0, enBytes.Length);
                    readLen = msInput.Read(rawBytes, 0, MaxBlockSize);
                }

                return Convert.ToBase64String(msOutput.ToArray());
            }
        }
    }

    /// <summary>
    /// RSA私钥解密方法
    /// </summary>
    /// <param name="strEntryText"></param>
    /// <param name="strPrivateKey"></param>
    /// <returns></returns>
    public string RSADecrypt(string strEntryText, string strPrivateKey)
    {
        using (var rsa = new RSACryptoServiceProvider())
        {
            rsa.FromXmlString(strPrivateKey);
            byte[] readText = Convert.FromBase64String(strEntryText);
            // RSAEncrypt joins one ciphertext of KeySize / 8 bytes per block, so each is decrypted
            // alone and the plain bytes are joined before they are read as UTF-8.
            int blockSize = rsa.KeySize / 8;
            using (MemoryStream msOutput = new MemoryStream())
            {
                for (int offset = 0; offset < readText.Length; offset += blockSize)
                {
                    byte[] block = new byte[Math.Min(blockSize, readText.Length - offset)];
                    Array.Copy(readText, offset, block, 0, block.Length);
                    byte[] DecrText = rsa.Decrypt(block, false);
                    msOutput.Write(DecrText, 0, DecrText.Length);
                }
                return Encoding.UTF8.GetString(msOutput.ToArray());
            }
        }
    }

    /// <summary>
    /// 得到密钥
    /// </summary>
    /// <returns></returns>
    public Dictionary<string, string> GetKey()
    {
        Dictionary<string, string> keys = new Dictionary<string, string>();
        // A new provider generates a fresh key pair.
        var provider = new RSACryptoServiceProvider();
        // ToXmlString(false) exports only the public parameters, for RSAEncrypt; true also exports
        // the private ones, for RSADecrypt.
        keys.Add("PublicKey", provider.ToXmlString(false));
        keys.Add("PrivateKey", provider.ToXmlString(true));
        return keys;
    }

    public Color GetRandomColor()
    {
        // The integer Range excludes its upper bound, so each channel, including alpha, is 0 to
        // 255.
        int r = Random.Range(0, 256);
        int g = Random.Range(0, 256);
        int b = Random.Range(0, 256);
        int a = Random.Range(0, 256);
        return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
    }

    public float FormatFloatDot1(float f)
    {
        // The int cast truncates toward zero: 3.79 becomes 37.9, then 37, then 3.7; -3.79 gives
        // -3.7.
        return (int) (f * 10) / 10f;
    }

    public float FormatFloatDot2(float f)
    {
        // Same truncation to two places: 2.468 becomes 246.8, then 246, then 2.46.
        return (int) (f * 100) / 100f;
    }


    public string ConvertIntToKString(int num)
    {
        string temp = num + "";
        // Only values of 100000 and above are shortened; integer division truncates, so 123456
        // becomes "123K" and 99999 stays as is.
        if (num >= 100000)
        {
            num = num / 1000;
            return num + "K";
        }

        return temp;
    }


    public string ConvertFloatToKString(float num)
    {
        // Below the threshold the float's default text is returned, fractions included.
        string temp = num + "";
        if (num >= 100000)
        {
            num = ((int) (num / 1000));
            return num + "K";
        }

        return temp;
    }

}

#endregion
