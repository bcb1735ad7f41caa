// Stand-in for the ad SDK (its service is not reachable from this machine): ads are logged and a video always succeeds.
using System;
using UnityEngine;

public enum ADPos { 封面X, 宠物界面X, 宠物界面 }

public static class ADMgr
{
    public static void ShowThirdAdView(ADPos pos) => Debug.Log("ADMgr.ShowThirdAdView " + pos);
    public static bool GetCanShowDomobVideo(ADPos pos) => true;
    public static void ShowVideo(int pos, Action onSuccess, Action onFail)
    {
        Debug.Log("ADMgr.ShowVideo " + pos);
        onSuccess?.Invoke();
    }
}
