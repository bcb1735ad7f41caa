// Stand-in for the channel sign-in SDKs and the user-agreement pages (the device SDKs are not on this machine): logged, login reported as a success.
using UnityEngine;

public class SanLiuLing : MonoBehaviour
{
    public static SanLiuLing self;
    void Awake() { self = this; }
    public void SetLandScape()
    {
        GameObject manager = GameObject.Find("AldeniaManager");
        if (manager != null) manager.SendMessage("LoginQHSuccess");
    }
}

public class AnZhi : MonoBehaviour
{
    public static AnZhi self;
    void Awake() { self = this; }
    public void Login() => Debug.Log("AnZhi.Login");
}

namespace UserAgent
{
    public static class UserJumpAPI
    {
        public static int ServerPageJumps, PrivacyPageJumps;
        public static void jumpUserServerPage() { ServerPageJumps++; Debug.Log("UserJumpAPI.jumpUserServerPage"); }
        public static void jumpUserprivacyPage() { PrivacyPageJumps++; Debug.Log("UserJumpAPI.jumpUserprivacyPage"); }
    }
}
