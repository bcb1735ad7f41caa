/*
 * HUD goal display for the current main chapter. OnEnable caches the chapter by curChapterI and
 * hides every goal element; Update then shows the element for the chapter type each frame. Normal
 * chapters show boss or reach-end, kill and wave chapters show "(current/target)", and timed
 * chapters show "(mm:ss)". FinishCheck hides the whole block.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GamePanel
{
    // 进度中后期都有通关目标：目标可能是：击败目标敌人；到达终点；杀死n个精英怪；达到n波；target/clear.Transform tf ;
    public class ChapterGoal : MonoBehaviour
    {
        /// <summary>
        /// 全部需要显示的部分
        /// </summary>
        public Transform allTF;
        /// <summary>
        /// 各种通关目标,有击杀boss;通过章节；杀死n波;击杀n个敌人，存活k秒
        /// </summary>
        public Transform killBoss;
        public Transform reachEnd;
        public Transform killEnemy;
        public Transform wave;
        public Transform limitTimeTF;
        /// <summary>
        /// 击杀怪的数量
        /// </summary>
        public Text goal;
        public Text m;
        public Text colon;
        public Text s;
        /// <summary>
        /// 现在的游戏章节
        /// </summary>
        private ChapterMgr.Chapter curChapter;

        void OnEnable()
        {
            // Cached once per enable, so a chapter change takes effect only after the object is
            // enabled again.
            curChapter = ChapterMgr.self.mainChapters[Data.self.curChapterI];

            // Everything is hidden first, because CheckGoal only ever switches elements on.
            HideAll();
            allTF.gameObject.SetActive(true);
        }
        void HideAll()
        {
            killBoss.gameObject.SetActive(false);
            reachEnd.gameObject.SetActive(false);

            killEnemy.gameObject.SetActive(false);
            wave.gameObject.SetActive(false);
            limitTimeTF.gameObject.SetActive(false);
            goal.gameObject.SetActive(false);
            m.gameObject.SetActive(false);
            colon.gameObject.SetActive(false);
            s.gameObject.SetActive(false);
        }

        void Update()
        {
            CheckGoal();
        }

        private void CheckGoal()
        {
            switch (curChapter.chapterType)
            {
                case ChapterMgr.ChapterType.Normal:
                    // bool位的类型 true为boss
                    if (curChapter.isBoss)
                    {
                        killBoss.gameObject.SetActive(true);
                    }
                    else
                    {
                        reachEnd.gameObject.SetActive(true);
                    }
                    break;

                case ChapterMgr.ChapterType.KillAssignNumEnemy:
                    killEnemy.gameObject.SetActive(true);
                    goal.gameObject.SetActive(true);
                    // Example: 7 kills of 20 shows "(7/20)".
                    goal.text = "(" + Data.self.curKillEnemyNum + "/" + curChapter.assignNum + ")";
                    break;

                case ChapterMgr.ChapterType.KillAssignWave:
                    wave.gameObject.SetActive(true);
                    goal.gameObject.SetActive(true);
                    goal.text = "(" + Data.self.curWaveI + "/" + curChapter.assignWave + ")";
                    break;

                case ChapterMgr.ChapterType.LimitTime:
                    limitTimeTF.gameObject.SetActive(true);
                    m.gameObject.SetActive(true);
                    colon.gameObject.SetActive(true);
                    s.gameObject.SetActive(true);

                    // The int cast truncates, so 59.9 s shows "00:59".
                    float time = UiMgr.Self.curRemainGameTime;
                    // Minutes and seconds are padded to two digits, so 125s shows "02:05" and 600s
                    // shows "10:00".
                    string minute = ((int)time / 60) >= 10 ? ((int)time / 60).ToString() : "0" + ((int)time / 60);
                    string second = ((int)time % 60) >= 10 ? ((int)time % 60).ToString() : "0" + ((int)time % 60);
                    // Negative time is clamped; without this, -5 s would render its seconds as
                    // "0-5".
                    if (time <= 0)
                    {
                        minute = "00";
                        second = "00";
                    }
                    // The parentheses are split across m and s, with colon as a separate Text,
                    // giving "(02:05)".
                    m.text = "(" + minute;
                    s.text = second + ")";
                    break;
            }
        }
        // 完成目标
        public void FinishCheck()
        {
            // Hides only the container; the inner elements keep whatever state they had.
            allTF.gameObject.SetActive(false);
        }
    }
}
