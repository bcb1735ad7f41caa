// Stand-in for Unity's Application, scene loading, Resources and WWW (the engine is not on this machine): runs as the Android device would.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isEditor => false;
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        public static void Quit() => EngineHost.QuitRequested = true;
        [Obsolete("Use SceneManager.LoadSceneAsync")]
        public static AsyncOperation LoadLevelAsync(string levelName) => World.RequestLoad(levelName);
        [Obsolete("Use SceneManager.LoadSceneAsync")]
        public static AsyncOperation LoadLevelAsync(int index) => World.RequestLoad(index);
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }

    public static class Resources
    {
        // Text assets only: <app dir>/Resources/<path>.json.
        public static T Load<T>(string path) where T : Object
        {
            string f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            return File.Exists(f) ? new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) } as T : null;
        }
    }

    // Nothing is downloaded here: the request is done at once (a coroutine yielding it goes on next frame).
    [Obsolete("Use UnityWebRequest, a fully featured replacement which is more efficient and has additional features")]
    public class WWW
    {
        public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = World.activeScene };
    }
}
