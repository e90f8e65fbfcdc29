// Stand-in for the Android ad SDK com.sdkUnity.UnityApiAbsent: prints each call, reports every video as watched
// to its end, and has no screen: a touch is on the video icon while an icon is shown.
using System;
using com.unity3d.player;

namespace com.sdkUnity
{
    public class UnityApiAbsent
    {
        static string handleName;
        static bool videoIconShown;

        static void Print(string line) => Console.WriteLine("[UnityApiAbsent] " + line);

        public static void init(UnityPlayerActivity activity) => Print("init");

        public static void setHandleName(UnityPlayerActivity activity, string name)
        {
            handleName = name;
            Print("setHandleName " + name);
        }

        public static void showFullAd(UnityPlayerActivity activity, string type) => Print("showFullAd " + type);

        public static void showVideo(UnityPlayerActivity activity, string type)
        {
            Print("showVideo " + type);
            UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
        }

        public static void showExitDialog(UnityPlayerActivity activity, string message) => Print("showExitDialog " + message);

        public static void shareFb(UnityPlayerActivity activity) => Print("shareFb");

        public static void showAlertDialog(string message) => Print("showAlertDialog " + message);

        public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
        {
            videoIconShown = true;
            Print($"showVideoIcon {imgName} {position} {x},{y} {w}x{h} {animation}");
        }

        public static void hiddenVideoIcon()
        {
            videoIconShown = false;
            Print("hiddenVideoIcon");
        }

        public static bool checkVideoIconClick(float x, float y)
        {
            Print($"checkVideoIconClick {x},{y}: {videoIconShown}");
            return videoIconShown;
        }
    }
}
