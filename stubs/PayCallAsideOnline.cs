// Stand-in for the pay SDK's Java class paycom.payaside.PayCallAsideOnline. A billing stand-in: it
// charges nothing and always answers unpaid ("0,payid,payStr") to the registered object.
using System;
using com.unity3d.player;
using UnityEngine;

namespace paycom.payaside
{
    public class PayCallAsideOnline
    {
        private static string handleName;

        public static void onCreate(AndroidJavaObject activity)
        {
            Console.WriteLine("[pay SDK] ready");
        }

        public static void setHandleName(string name)
        {
            handleName = name;
            Console.WriteLine("[pay SDK] answers go to " + name);
        }

        public static void doCharge(int payid)
        {
            doCharge(payid, "");
        }

        public static void doCharge(int payid, string payStr)
        {
            Console.WriteLine("[pay SDK] charge " + payid + " (" + payStr + "): not paid");
            UnityPlayer.UnitySendMessage(handleName, "handleResult", "0," + payid + "," + payStr);
        }
    }
}
