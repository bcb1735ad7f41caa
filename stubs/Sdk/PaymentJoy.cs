// Stand-in for the Android billing SDK's Java class and Unity's activity class (Android is not on this machine): reached through AndroidJavaClass; a charge stays unpaid unless a test marks it paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.dorteza.PaymentSdkV2
{
    public static class PaymentJoy
    {
        public const int PAYMENT_SUCCESS = 1, PAYMENT_FAILED = 2, NORESULT = -1;
        public static List<int> Charges = new List<int>();
        public static int OperatorInits;
        public static bool MobileNetOn;
        static readonly HashSet<int> paid = new HashSet<int>();

        static string Env(string name) => Environment.GetEnvironmentVariable(name) ?? "";

        // Only a test's own call marks a charge paid.
        public static void MarkPaid(int chargeIndex) => paid.Add(chargeIndex);
        public static void Reset() { Charges.Clear(); paid.Clear(); OperatorInits = 0; MobileNetOn = false; }

        public static void onCreate(object activity) { }
        public static void doCharge(int chargeIndex) { Charges.Add(chargeIndex); Debug.Log("PaymentJoy.doCharge " + chargeIndex); }
        public static void doCharge(int chargeIndex, string channel) => doCharge(chargeIndex);
        public static int getResult(int chargeIndex) => !Charges.Contains(chargeIndex) ? NORESULT : paid.Contains(chargeIndex) ? PAYMENT_SUCCESS : PAYMENT_FAILED;
        public static bool IsHaveInternet(object activity) => Env("GAME_INTERNET") == "1";
        public static bool isCT() => Env("GAME_CT") == "1";
        public static string getPcardType(object activity) => Env("GAME_CARD");
        public static string getPayType() => Env("GAME_PAYTYPE");
        public static void initOperator(object activity) => OperatorInits++;
        public static void setMobileNet(object activity, bool on) => MobileNetOn = on;
        public static void exitGame(object activity) => Application.Quit();
    }
}

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");
    }
}
