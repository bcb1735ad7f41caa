using System;
using UnityEngine;
using static Example.Wire;

namespace Example
{
    // Unity's part: the first scene is loaded and the game's scripts take over.
    public static class Game
    {
        public const string Title = "Title";

        // A fresh world with every scene registered and the title scene loaded (Awake/OnEnable run now, Start on the
        // first frame). prefsFile: PlayerPrefs loaded from it and saved to it. setup: sets Data's inspector values before its
        // Awake. directStart: the build variant started directly in a chapter (Data.build.isDirectStart), whose first scene
        // also holds chapter 1's objects.
        public static void Boot(int seed = 1, string prefsFile = null, Action<Data> setup = null, bool directStart = false)
        {
            EngineHost.Reset(seed);
            if (prefsFile != null) EngineHost.PrefsFile = prefsFile;
            EngineHost.RegisterScene(Title, () => BuildTitle(setup, directStart));
            Scenes.Register();
            EngineHost.LoadScene(Title);
        }

        // Everything under one root "Game", built inactive and activated once wired, so each Awake sees its fields.
        // AldeniaManager's DontDestroyOnLoad keeps the root, so the managers, the UI and the prefabs outlive chapter loads.
        static void BuildTitle(Action<Data> setup, bool directStart)
        {
            GameObject game = new GameObject("Game");
            game.SetActive(false);
            Transform root = game.transform;
            Thing("ObjectPool", root, Vector3.zero).AddComponent<Pool>();
            Pool uiPool = Thing("UiPool", root, Vector3.zero).AddComponent<Pool>();
            GameObject dataGo = Thing("Data", root, Vector3.zero);
            Data data = dataGo.AddComponent<Data>();
            data.bgAS = dataGo.AddComponent<AudioSource>();
            data.bgAS.loop = true;
            data.effectAS = dataGo.AddComponent<AudioSource>();
            data.speakAS = dataGo.AddComponent<AudioSource>();
            data.uiPool = uiPool;
            data.build = new Data.Build { isDirectStart = directStart };
            data.strengthAddSeconds = 300;
            setup?.Invoke(data);
            data.BiontDebuffNums = new BiontDebuffNum[0];
            data.HurtEffects = new HurtEffect[0];
            data.PianQianWeapon = new Data.weaponPianQian[0];
            GameObject aldenia = Thing("AldeniaManager", root, Vector3.zero);
            aldenia.AddComponent<AldeniaManager>();
            aldenia.AddComponent<MissionOrderCensor>();
            GameObject sdk = Thing("Sdk", root, Vector3.zero);
            sdk.AddComponent<SanLiuLing>();
            sdk.AddComponent<AnZhi>();
            GameObject managers = Thing("Managers", root, Vector3.zero);
            managers.AddComponent<Payment>();
            managers.AddComponent<Loger.Logment>();
            managers.AddComponent<ReadData>();
            GameObject prefabs = Thing("Prefabs", root, Vector3.zero);
            prefabs.SetActive(false);
            Scenes.Prefabs(prefabs.transform, data, out GameObject bg);
            managers.AddComponent<ChapterMgr>().mainChapters = Scenes.Chapters(bg);
            TitleUi.Build(root);
            game.SetActive(true);
            if (directStart) Scenes.Chapter();
        }
    }
}
