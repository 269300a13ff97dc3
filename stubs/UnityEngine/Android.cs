// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject, AndroidJavaRunnable) and for
// the phone behind it: the static currentActivity of com.unity3d.player.UnityPlayer answers the calls a
// game makes (device and app facts, an ad SDK whose ads are always ready, WeChat sign-in, clipboard,
// share, BI logs). Each call is printed as one line; what the phone reports back arrives a moment later,
// on a later frame, as a Unity message to the GameObject named AndroidPhone.Receiver. Settings: the README's
// PHONE_* variables.
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        /// <summary>
        /// The constructor arguments are ignored and no Java object is created. Unity calls the
        /// matching Java constructor through JNI.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T GetStatic<T>(string fieldName) => (T)GetField(fieldName);
        public void Call(string methodName, params object[] args) => Invoke(methodName, args);
        public T Call<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);
        public void CallStatic(string methodName, params object[] args) => Invoke(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);
        /// <summary>
        /// Dispose does nothing here, while Unity's releases the object's JNI reference.
        /// </summary>
        public void Dispose() { }

        internal virtual object GetField(string name) =>
            throw new AndroidJavaException("java.lang.NoSuchFieldError: no field " + name + " in " + className);
        internal virtual object Invoke(string name, object[] args) =>
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no method " + name + " in " + className);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        /// <summary>
        /// Only UnityPlayer.currentActivity is answered; any other static field throws
        /// NoSuchFieldError. Unity reads the named static field through JNI.
        /// </summary>
        internal override object GetField(string name) =>
            className == "com.unity3d.player.UnityPlayer" && name == "currentActivity" ? AndroidPhone.Activity : base.GetField(name);
    }

    /// <summary>The phone: its settings, its clipboard, and its activity and window.</summary>
    internal static class AndroidPhone
    {
        /// <summary>The GameObject that the phone's messages go to.</summary>
        public const string Receiver = "UAndAManager";

        public static readonly AndroidJavaObject Activity = new AndroidActivity();
        public static readonly AndroidJavaObject Window = new AndroidWindow();
        public static string clipboard = "";

        static string Setting(string name, string fallback) =>
            Environment.GetEnvironmentVariable(name) is { Length: > 0 } v ? v : fallback;

        public static readonly string DeviceId = Setting("PHONE_ANDROID_ID", Hex(Environment.MachineName + "/" + Environment.UserName).Substring(0, 16));
        public static readonly string AppVersion = Setting("PHONE_APP_VERSION", "1.0.0");
        public static readonly double DelaySeconds = double.Parse(Setting("PHONE_DELAY", "0.5"), CultureInfo.InvariantCulture);

        public static string Hex(string s) => Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();

        public static void Print(string name, object[] args) =>
            Debug.Log("[Android] " + name + "(" + string.Join(", ", args.Select(a =>
                a is string s ? "\"" + s + "\"" : a is bool b ? (b ? "true" : "false")
                : a is Delegate ? "runnable" : Convert.ToString(a, CultureInfo.InvariantCulture))) + ")");

        static Task last = Task.CompletedTask;

        /// <summary>Reports to the receiver after the phone's delay, on a later frame, in the order of the calls.</summary>
        public static void Report(string method, string value) =>
            last = Task.WhenAll(last, Task.Delay(TimeSpan.FromSeconds(DelaySeconds))).ContinueWith(_ => MainThread.Post(() =>
            {
                var go = GameObject.Find(Receiver);
                if (go == null) Debug.Log("[Android] " + method + ": no object " + Receiver);
                else go.SendMessage(method, value);
            }));
    }

    internal sealed class AndroidActivity : AndroidJavaObject
    {
        public AndroidActivity() : base("com.unity3d.player.UnityPlayerActivity") { }

        internal override object Invoke(string name, object[] args)
        {
            AndroidPhone.Print(name, args);
            switch (name)
            {
                case "isApkDebugable": case "isWXAppInstalled":
                case "rewardVideoReady": case "fullAdReady": case "interstitialReady": case "hasInterstitial":
                    return true;
                case "GetAndroidID": return AndroidPhone.DeviceId;
                case "GetAppVersionName": return AndroidPhone.AppVersion;
                case "GetOAId": return new Guid(Convert.FromHexString(AndroidPhone.Hex("oaid/" + AndroidPhone.DeviceId).Substring(0, 32))).ToString();
                case "GetIMEI": return "86" + string.Concat(AndroidPhone.Hex("imei/" + AndroidPhone.DeviceId).Take(13).Select(c => (char)('0' + c % 10)));
                case "getClipboard": return AndroidPhone.clipboard;
                case "copyText": AndroidPhone.clipboard = (string)args[0]; return null;
                case "clearClipboard": AndroidPhone.clipboard = ""; return null;
                // The runnable runs at once on the caller's thread. On Android, runOnUiThread
                // queues it for the UI thread when it is called from another thread, such as
                // Unity's.
                case "runOnUiThread": ((AndroidJavaRunnable)args[0])(); return null;
                case "getWindow": return AndroidPhone.Window;
                case "showRewardVideo":
                    AndroidPhone.Report("onCloseRewardAd", (10 + System.Random.Shared.NextDouble() * 90).ToString("0.00", CultureInfo.InvariantCulture));
                    return null;
                case "showFullAd": AndroidPhone.Report("onCloseFull", ""); return null;
                case "showInterstitial": AndroidPhone.Report("onCloseInterstitial", ""); return null;
                case "saveImage": AndroidPhone.Report("saveImageFinish", (string)args[0]); return null;
                case "wxLogin":
                    AndroidPhone.Report("Json_AcToken", "{\"openid\":\"o" + AndroidPhone.Hex("openid/" + AndroidPhone.DeviceId).Substring(0, 27)
                        + "\",\"access_token\":\"" + AndroidPhone.Hex(Guid.NewGuid().ToString())
                        + "\",\"unionid\":\"o" + AndroidPhone.Hex("unionid/" + AndroidPhone.DeviceId).Substring(0, 27) + "\"}");
                    return null;
                case "checkPermission": case "initYMBusinessService": case "setOpenId":
                case "loadBanner": case "showBanner": case "refreshBanner": case "hideBanner":
                case "loadNative": case "showNative": case "hiddenNative": case "closeNativeView":
                case "showSplash": case "initInterstitialAd": case "loadInterstitial":
                case "BILog": case "BILog2": case "shareImage": case "shareText": case "openH5ByUrl":
                    return null;
            }
            return base.Invoke(name, args);
        }
    }

    internal sealed class AndroidWindow : AndroidJavaObject
    {
        public AndroidWindow() : base("android.view.Window") { }

        internal override object Invoke(string name, object[] args)
        {
            AndroidPhone.Print("getWindow()." + name, args);
            return name == "setFlags" ? null : base.Invoke(name, args);
        }
    }
}
