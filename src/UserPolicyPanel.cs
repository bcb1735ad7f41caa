/*
 * Shows the policy panel until the HasShowUserPolicy preference is 1. Agreeing stores both flags,
 * refreshes the start panel's legal toggle and hides the panel. Closing exits the game instead.
 */
using UnityEngine;

public class UserPolicyPanel : MonoBehaviour
{
    public GameObject close;

    private void Awake()
    {
        // GetInt returns 0 when the key is missing, so the panel stays visible on first launch.
        if (PlayerPrefs.GetInt("HasShowUserPolicy") == 1) gameObject.SetActive(false);
    }
    public void OnClickPolicyDetail()
    {
        // In the editor the page opens in a browser. On a device the call goes to
        // UserAgent.UserJumpAPI instead.
        if (Application.isEditor)
        {
            string url = "http://docs.example/privacy_protection.html";
            Application.OpenURL(url);
        }
        else
        {
            UserAgent.UserJumpAPI.jumpUserprivacyPage();
        }
    }

    public void OnClicklegalProvisions()
    {
        if (Application.isEditor)
        {
            string url = "http://docs.example/user_privacy.html";
            Application.OpenURL(url);
        }
        else
        {
            UserAgent.UserJumpAPI.jumpUserServerPage();
        }
    }


    public void OnClickAgree()
    {
        PlayerPrefs.SetInt("HasShowUserPolicy", 1);
        // Saving writes the flag to disk right away, so an exit right after agreeing still keeps
        // the panel hidden next time.
        PlayerPrefs.Save();

        PlayerPrefs.SetInt("AgreePrivatePolicy", 1);
        PlayerPrefs.Save();

        UiMgr.Self.startPanel.RefreshLegalToogle();

        this.gameObject.SetActive(false);

    }

    public void OnClose()
    {
        Payment.self.ExitGame();
        Data.self.SetPlayEffectAC(UiMgr.Self.uiBackBtnAudioClip);
    }
}
