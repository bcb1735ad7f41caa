/*
 * Each button starts either the main chapter or endless mode, hiding this panel and then loading
 * on UiMgr. LoadChapter waits for the load coroutine before it plays the game music and shows the
 * game screen. While shown, the panel pushes a back-key action onto UiMgr.PanelAction and pops the
 * top one when hidden, so the Android back key closes it like the close button.
 */
using System.Collections;
using UnityEngine;

namespace RoleSelect
{
    // 角色选择界面：开始按钮支付关卡消耗并进入最大解锁关卡；无尽按钮进入无尽模式
    public class RoleSelectPanel : MonoBehaviour
    {
        public MovePlayer movePlayer;
        public BagsContrl bagsCtl;
        public int[] PlayerItemId = { 5, 6, 7, 35 };
        public GameObject startBtn;
        public GameObject endlessBtn;
        public GameObject closeBtn;

        void Awake()
        {
            EventTriggerListener.Get(startBtn).SetEventHandle(EnumTouchEventType.OnClick, StartChapter);
            EventTriggerListener.Get(endlessBtn).SetEventHandle(EnumTouchEventType.OnClick, StartEndless);
            EventTriggerListener.Get(closeBtn).SetEventHandle(EnumTouchEventType.OnClick, Back);
        }

        void OnEnable()
        {
            UiMgr.Self.PanelAction.Add(() =>
            {
                Back(gameObject, null);
            });
        }

        void OnDisable()
        {
            if (UiMgr.Self.PanelAction.Count >= 1)
            {
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
            }
        }

        void StartChapter(GameObject _listener, object _args, params object[] _params)
        {
            // The chapter taken is the highest unlocked one, looked up in mainChapters for its
            // coin and strength cost.
            int chapterI = Data.self.GetMaxUnlockChapterI();
            ChapterMgr.Chapter chapter = ChapterMgr.self.mainChapters[chapterI];
            // Result 1 shows the coin tip and result 2 the strength tip, and each returns before
            // any save or load; any other result goes on to start the chapter.
            int result = Data.self.SetUseStrength(chapter.needCoin, chapter.needPowerNum);
            if (result == 1)
            {
                UiMgr.Self.tipPanel.SetTip("金币不足");
                return;
            }
            if (result == 2)
            {
                UiMgr.Self.tipPanel.SetTip("体力不足");
                return;
            }
            Data.self.SetSaveData();
            gameObject.SetActive(false);
            // Runs on UiMgr: a hidden panel's coroutines stop.
            UiMgr.Self.StartCoroutine(LoadChapter(ChapterMgr.self.SetLoadMainChapter(chapterI)));
        }

        // 无尽模式没有关卡消耗
        void StartEndless(GameObject _listener, object _args, params object[] _params)
        {
            gameObject.SetActive(false);
            UiMgr.Self.StartCoroutine(LoadChapter(ChapterMgr.self.SetLoadAttackEndlessChapter()));
        }

        // 加载完成后播放关卡音乐并打开游戏界面
        IEnumerator LoadChapter(Coroutine load)
        {
            // Yielding a Coroutine waits until that load has finished.
            yield return load;
            Data.self.SetPlayBgAC(UiMgr.Self.gameBgAudioClip);
            UiMgr.Self.gamePanel.gameObject.SetActive(true);
        }

        // 游戏中（死亡界面打开）只关闭，否则回到开始界面
        void Back(GameObject _listener, object _args, params object[] _params)
        {
            // Hiding first pops this panel's back-key action in OnDisable, before the start screen
            // is shown.
            gameObject.SetActive(false);
            if (!UiMgr.Self.gamePanel.gameObject.activeSelf)
            {
                UiMgr.Self.startPanel.gameObject.SetActive(true);
            }
        }
    }
}
