// Stand-in for the ad SDK's Java class com.sdkcallaside.UnityCallAsideOnline: it prints what a device
// would show; a video plays to its end and answers "1" to the registered object's handleResult.
using System;
using com.unity3d.player;
using UnityEngine;

namespace com.sdkcallaside
{
    public class UnityCallAsideOnline
    {
        private static string handleName;

        // The shown video icon: left, bottom, right, top in screen pixels
        private static float[] icon;

        public static void init(AndroidJavaObject activity)
        {
            Show("ready");
        }

        public static void setHandleName(AndroidJavaObject activity, string name)
        {
            handleName = name;
            Show("answers go to " + name);
        }

        public static void shareFb(AndroidJavaObject activity)
        {
            Show("share to Facebook");
        }

        public static void showFullAd(AndroidJavaObject activity, string type)
        {
            Show("full-screen ad " + type + " shown");
        }

        public static void showVideo(AndroidJavaObject activity, string type)
        {
            Show("video " + type + " played to its end");
            UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
        }

        public static void showExitDialog(AndroidJavaObject activity, string msg)
        {
            Show("exit dialog: " + msg);
        }

        public static void toast(string s)
        {
            Show("toast: " + s);
        }

        public static void showAlertDialog(string msg)
        {
            Show("alert: " + msg);
        }

        public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
        {
            icon = new float[] { x, y, x + w, y + h };
            Show("video icon " + imgName + " at " + x + "," + y + " size " + w + "x" + h);
        }

        public static void hiddenVideoIcon()
        {
            icon = null;
            Show("video icon hidden");
        }

        public static bool checkVideoIconClick(float x, float y)
        {
            return icon != null && x >= icon[0] && x <= icon[2] && y >= icon[1] && y <= icon[3];
        }

        private static void Show(string what)
        {
            Console.WriteLine("[ad SDK] " + what);
        }
    }
}
