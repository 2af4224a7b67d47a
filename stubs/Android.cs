// Stand-in for the Android side: AndroidJavaClass / AndroidJavaObject reach the game's host
// activity, whose stand-in below prints what the real one would show. Its openPay is the billing
// stand-in: it prints the request and always answers unpaid, so nothing is ever credited.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string method, params object[] args) => HostActivity.Call(method, args);
        public T Call<T>(string method, params object[] args) => (T)HostActivity.Call(method, args);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T GetStatic<T>(string field) where T : AndroidJavaObject =>
            field == "currentActivity" ? (T)new AndroidJavaObject("HostActivity") : throw new ArgumentException("no static field " + field + " on " + className);
    }

    /// <summary>The activity the game runs in. Its package name comes from ANDROID_PACKAGE_NAME.</summary>
    public static class HostActivity
    {
        public static string PackageName => Environment.GetEnvironmentVariable("ANDROID_PACKAGE_NAME") ?? "com.example.sniper";

        internal static object Call(string method, object[] args)
        {
            switch (method)
            {
                case "getPackageName": return PackageName;
                case "OpenExitDialog": Console.WriteLine("activity: exit dialog: Quit the game? [Yes] [No]"); return null;
                case "openPay": Console.WriteLine("pay request: " + args[0] + " -> unpaid"); return null;
                case "resetCoinsTmp": Console.WriteLine("activity: coins reset for now"); return null;
                default: throw new ArgumentException("the activity has no method " + method);
            }
        }
    }
}
