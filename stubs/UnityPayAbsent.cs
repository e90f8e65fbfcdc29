// Stand-in for the Android billing SDK pay.unity.UnityPayAbsent: prints each call and answers every charge
// "status,id,name" to its handle name, unpaid ("0") unless a test's own call sets paid.
using System;
using com.unity3d.player;

namespace pay.unity
{
    public class UnityPayAbsent
    {
        public static bool paid;
        static string handleName;

        static void Print(string line) => Console.WriteLine("[UnityPayAbsent] " + line);

        public static void onCreate(UnityPlayerActivity activity) => Print("onCreate");

        public static void setHandleName(string name)
        {
            handleName = name;
            Print("setHandleName " + name);
        }

        public static void doCharge(int id) => doCharge(id, "");

        public static void doCharge(int id, string name)
        {
            Print("doCharge " + id + " " + name);
            UnityPlayer.UnitySendMessage(handleName, "handleResult", (paid ? "1" : "0") + "," + id + "," + name);
        }
    }
}
