// Stand-in for the Android side of the Unity player, com.unity3d.player.UnityPlayer: the current activity and
// UnitySendMessage, which reaches the named GameObject's method.
using System;
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            Console.WriteLine("[UnityPlayer] UnitySendMessage " + objectName + "." + methodName + "(" + message + ")");
            // Delivered at once here; Unity queues it for the engine's thread.
            GameObject.Find(objectName)?.SendMessage(methodName, message);
        }
    }

    public class UnityPlayerActivity
    {
        public object getWindow()
        {
            Console.WriteLine("[UnityPlayerActivity] getWindow");
            return new object();
        }
    }
}
