// Stand-in for the publisher SDK (its service is not reachable from this machine): UID kept in PlayerPrefs, settings from environment variables.
using System;
using System.IO;
using UnityEngine;

public class LAldenia
{
    internal static LAldenia instance;
    public static LAldenia Instance => instance ??= new LAldenia();

    static string Env(string name) => Environment.GetEnvironmentVariable(name) ?? "";

    // Made once from random digits and kept in PlayerPrefs; read at each get.
    public string UID
    {
        get
        {
            string uid = PlayerPrefs.GetString("LAldeniaUID", "");
            if (uid == "")
            {
                uid = UnityEngine.Random.Range(100000000, 1000000000).ToString();
                PlayerPrefs.SetString("LAldeniaUID", uid);
            }
            return uid;
        }
    }
    public string NickName { get; private set; } = "";
    public string chanelId => Env("GAME_CHANNEL");
    public bool IsHaveInternet => Env("GAME_INTERNET") == "1";

    public void UpdateNickName(string name, string extra, Action<bool, string> callback)
    {
        NickName = name;
        callback?.Invoke(true, name);
    }

    // Its server is not here: every key is refused.
    public void GetCDKeyData(string key, Action<bool, string> callback) => callback?.Invoke(false, "{\"status\":0,\"data\":[]}");

    public void getPackageListData()
    {
        string file = Env("GAME_PACKAGE_LIST");
        string list = file != "" && File.Exists(file) ? File.ReadAllText(file) : "";
        GameObject manager = GameObject.Find("AldeniaManager");
        if (manager != null) manager.SendMessage("getPacksListBack", list);
    }

    public void GetAdPage() => Debug.Log("LAldenia.GetAdPage");
    public void ShowMailDialog(string type) => Debug.Log("LAldenia.ShowMailDialog " + type);
    public bool ShowActivityPage(bool show) => false;
}
