/*
 * Tracks a chapter's level-completion line and up to two extra goals, shows their live state, and
 * awards stars. OnEnable loads the chapter and resets state; SetTask turns on one check flag per
 * goal. Update then runs the timer and repaints each goal until FinishCheck. Other game code calls
 * CheckHp, SetBeAttack, SetCheckDoubleHit and FinishCheckTask, which clear a flag once its goal
 * fails, or, for DoubleHit, once it is reached. FinishCheck counts stars: one for winning plus one
 * per goal still held.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace GamePanel
{
    public class TaskShow : MonoBehaviour
    {
        public Transform taskTF;

        /// <summary>
        /// Slot 0 is the level-progress line; slots 1 and 2 show goals 0 and 1, so goal index i is
        /// drawn in taskTexts[i + 1].
        /// </summary>
        public Text[] taskTexts;/* 任务文本*/

        public Text timeText;

        public Text m;

        public Text s;

        public Text colon;

        public Image[] threeStars;/* 三颗星*/
        public Sprite[] sprites;/* 0灰，1黄星*/

        /// <summary>
        /// Set by FinishCheck; from then on Update stops ticking the timer and repainting goals.
        /// </summary>
        bool isFinishCheck;/* 通关结算了*/

        /* 通关时间*/
        bool isCheckLimitTime;
        /// <summary>
        /// Seconds left on the LimitTime goal, reduced every frame by CheckLimitTime.
        /// </summary>
        float limitTime;
        /// <summary>
        /// Two-digit minute and second strings built by CheckLimitTime and copied into m and s by
        /// SetShowTaskState.
        /// </summary>
        string mLimitTime;
        string sLimitTime;

        /* 剩余血量*/
        bool isCheckBlood;
        /// <summary>
        /// HP percentage threshold: the Blood goal fails once the player's HP percentage drops to
        /// this value or below.
        /// </summary>
        float leastHp;

        /* 全程没死过*/
        bool isCheckNoDeaths;

        /* 被击中次数*/
        bool isCheckBeAttackTimes;
        int beAttackTimes;
        int curBeAttackTimes;


        /* 连击*/
        bool isCheckDoubleHit;
        int DoubleHitTimes;

        /// <summary>
        /// Raised by a win in FinishCheck, by each held goal, and by SetCheckDoubleHit when the
        /// combo target is reached; SetCurStar lights this many stars.
        /// </summary>
        [System.NonSerialized]
        public int starNum;

        ChapterMgr.Chapter curChapter;

        /// <summary>
        /// Per-slot goal type; a slot is set to Null once its goal is settled, so repaints and the
        /// star count skip it afterwards.
        /// </summary>
        ChapterMgr.TaskType[] taskTypes;

        /// <summary>
        /// Colour of taskTexts[0] as set up in the scene; SetInit restores every line to it on each
        /// enable, clearing the red and green of a previous run.
        /// </summary>
        Color oriColor;

        private void Awake()
        {
            oriColor = taskTexts[0].color;
        }

        private void OnEnable()
        {
            SetInit();
            SetShowTask();

            // The shared time check is started only for LimitTime chapters; the goal's own
            // countdown runs here in CheckLimitTime.
            if( curChapter.chapterType == ChapterMgr.ChapterType.LimitTime)
            {
                UiMgr.Self.StartCheckTime();
            }

            // When the second task is LimitTime, the timer widgets replace taskTexts[2] in that
            // slot; a chapter with one task has no second one.
            SetShowThirdText(curChapter.tasks.Length < 2 || curChapter.tasks[1].taskType != ChapterMgr.TaskType.LimitTime);
        }

        void SetInit()
        {
            // The chapter is re-read from ChapterMgr on every enable, so a changed
            // Data.self.curChapterI takes effect the next time the panel opens.
            curChapter = ChapterMgr.self.mainChapters[Data.self.curChapterI];

            starNum = 0;
            // With starNum reset to 0, this greys out all the stars.
            SetCurStar();
            isCheckBlood = false;
            isCheckLimitTime = false;
            isCheckNoDeaths = false;
            isCheckBeAttackTimes = false;
            isCheckDoubleHit = false;

            isFinishCheck = false;

            // A fresh array per enable, so Null marks left from the previous chapter do not carry
            // over.
            taskTypes = new ChapterMgr.TaskType[2];

            for (int i = 0; i < taskTexts.Length; i++)
            {
                taskTexts[i].color = oriColor;
            }

            timeText.color = oriColor;
            m.color = oriColor;
            colon.color = oriColor;
            s.color = oriColor;

        }

        private void OnDisable()
        {

            taskTF.gameObject.SetActive(false);
        }

        private void Update()
        {
            if(isFinishCheck)
            {
                return;
            }

            CheckLimitTime();
            CheckTaskState();
        }

        void SetCurStar()
        {
            for (int i = 0; i < threeStars.Length; i++)
            {
                threeStars[i].sprite = sprites[0];
            }

            for (int i = 0; i < starNum; i++)
            {
                threeStars[i].sprite = sprites[1];
            }
        }

        void SetShowTask()
        {
            taskTF.gameObject.SetActive(true);

            taskTexts[0].text = "关卡进度   未完成";

            // Each goal's type is stored in taskTypes and SetTask turns on its check flag; goal
            // order decides which text line shows it.
            for (int i = 0; i < curChapter.tasks.Length; i++)
            {
                taskTypes[i] = curChapter.tasks[i].taskType;
                SetTask(curChapter.tasks[i]);
            }
        }

        void SetTask(ChapterMgr.Task task)
        {
            switch (task.taskType)
            {
                case ChapterMgr.TaskType.Blood:
                    isCheckBlood = true;
                    leastHp = task.leastHp;
                    break;
                case ChapterMgr.TaskType.LimitTime:
                    isCheckLimitTime = true;
                    limitTime = task.limitTime;
                    break;
                case ChapterMgr.TaskType.NoDeaths:
                    isCheckNoDeaths = true;
                    break;
                case ChapterMgr.TaskType.BeAttackTimes:
                    isCheckBeAttackTimes = true;
                    beAttackTimes = task.beAttackTimes;
                    curBeAttackTimes = 0;
                    break;
                case ChapterMgr.TaskType.DoubleHit:
                    isCheckDoubleHit = true;
                    DoubleHitTimes = task.doubleHitTimes;
                    break;
                default:
                    break;
            }

        }

        void CheckTaskState()
        {
            for (int i = 0; i < taskTypes.Length; i++)
            {
                SetShowTaskState(i);
            }
        }

        void SetShowTaskState(int index)
        {

            // Settled goals are skipped, so their final red or green text is not overwritten by
            // the per-frame repaint.
            if (taskTypes[index] == ChapterMgr.TaskType.Null)
            {
                return;
            }

            switch (taskTypes[index])
            {
                case ChapterMgr.TaskType.Blood :

                    // While the goal holds, the line shows the threshold leastHp, not the player's
                    // current HP.
                    taskTexts[index + 1].text = "剩余血量   " + leastHp + "%";

                    // A cleared flag means CheckHp saw HP fall to the threshold; the slot is
                    // marked failed and frozen.
                    if (!isCheckBlood)
                    {
                        taskTypes[index] = ChapterMgr.TaskType.Null;
                        taskTexts[index + 1].text = "剩余血量   未完成";
                        taskTexts[index + 1].color = Color.red;
                    }

                    break;
                case ChapterMgr.TaskType.LimitTime:

                    timeText.text = "剩余时间";

                    m.text = mLimitTime;

                    s.text = sLimitTime;

                    // Cleared by CheckLimitTime when the countdown hits zero; the digit widgets
                    // are hidden and only the failure text remains.
                    if (!isCheckLimitTime)
                    {
                        taskTypes[index] = ChapterMgr.TaskType.Null;
                        timeText.text = "剩余时间   未完成";
                        m.gameObject.SetActive(false);
                        colon.gameObject.SetActive(false);
                        s.gameObject.SetActive(false);
                        timeText.color = Color.red;
                    }

                    break;
                case ChapterMgr.TaskType.NoDeaths:

                    taskTexts[index + 1].text = "死亡次数   0";

                    if (!isCheckNoDeaths)
                    {
                        taskTypes[index] = ChapterMgr.TaskType.Null;
                        taskTexts[index + 1].text = "死亡次数   未完成";
                        taskTexts[index + 1].color = Color.red;
                    }

                    break;
                case ChapterMgr.TaskType.BeAttackTimes:

                    taskTexts[index + 1].text = "被击次数   (" + curBeAttackTimes + "/" + beAttackTimes + ")次";

                    if (!isCheckBeAttackTimes)
                    {
                        taskTypes[index] = ChapterMgr.TaskType.Null;
                        taskTexts[index + 1].text = "被击次数   未完成";
                        taskTexts[index + 1].color = Color.red;
                    }

                    break;
                case ChapterMgr.TaskType.DoubleHit:

                    // Shows the live best combo from Data.self.curMaxComboNum against the target,
                    // e.g. "(4/10)".
                    taskTexts[index + 1].text = "连击次数   (" + Data.self.curMaxComboNum + "/" + DoubleHitTimes + ")次";

                    // Unlike the other goals, a cleared flag here means the combo target was
                    // reached, so the line turns green rather than red.
                    if (!isCheckDoubleHit)
                    {
                        taskTypes[index] = ChapterMgr.TaskType.Null;
                        taskTexts[index + 1].text = "连击次数   完成";
                        taskTexts[index + 1].color = Color.green;
                    }

                    break;
                default:
                    break;
            }
        }

        void SetShowThirdText(bool isNormal)
        {

            // True shows taskTexts[2]; false hides it and shows the timer widgets in its place.
            taskTexts[2].gameObject.SetActive(isNormal);
            timeText.gameObject.SetActive(!isNormal);
            m.gameObject.SetActive(!isNormal);
            s.gameObject.SetActive(!isNormal);
            colon.gameObject.SetActive(!isNormal);
        }


        public void CheckHp()
        {
            if (isCheckBlood)
            {
                float curHp = Player.self.curHp / Player.self.maxHp;
                // The HP ratio is truncated to a whole percent before comparing; e.g. with a ratio
                // of 0.298 and leastHp 30, the value becomes 29, which is at or below 30, so the
                // goal fails.
                if ((int)(curHp * 100) <= leastHp)
                {
                    isCheckBlood = false;
                }
            }

        }
        private void CheckLimitTime()
        {
            if (isCheckLimitTime)
            {
                limitTime -= Tool.deltaTime;
                // Whole seconds are split into two-digit minutes and seconds; e.g. 125.7 becomes
                // 125, giving "02" and "05".
                mLimitTime = ((int)limitTime / 60) >= 10 ? ((int)limitTime / 60).ToString() : "0" + ((int)limitTime / 60).ToString();
                sLimitTime = ((int)limitTime % 60) >= 10 ? ((int)limitTime % 60).ToString() : "0" + ((int)limitTime % 60).ToString();

                // When time runs out, the goal fails and the display is pinned at 00:00.
                if (limitTime <= 0)
                {
                    isCheckLimitTime = false;
                    mLimitTime = "00";
                    sLimitTime = "00";
                }
            }

        }

        public void FinishCheck( bool isWin)
        {
            isFinishCheck = true;

            // On a loss, updates stop but no stars are given and the lines keep their current
            // colours.
            if (!isWin)
            {
                return;
            }

            taskTexts[0].color = Color.green;
            taskTexts[0].text = "关卡进度   完成";
            // Finishing the level is worth one star on its own.
            starNum++;

            // A goal failed this frame, after Update, is marked Null before the stars are counted.
            CheckTaskState();

            for (int i = 0; i < taskTypes.Length; i++)
            {
                if (taskTypes[i] == ChapterMgr.TaskType.Null)
                {
                    continue;
                }

                // These goals are held if they are still not Null, so each earns a star and turns
                // green.
                if(taskTypes[i] == ChapterMgr.TaskType.BeAttackTimes || taskTypes[i] == ChapterMgr.TaskType.Blood || taskTypes[i] == ChapterMgr.TaskType.NoDeaths)
                {
                    taskTexts[i + 1].color = Color.green;
                    starNum++;
                }
                else if(taskTypes[i] == ChapterMgr.TaskType.LimitTime)
                {
                    timeText.color = Color.green;
                    m.color = Color.green;
                    s.color = Color.green;
                    colon.color = Color.green;
                    starNum++;
                }
                else
                {
                    // Only DoubleHit reaches this branch: its star was already given by
                    // SetCheckDoubleHit and its slot set to Null, so an unsettled one here means
                    // the target was missed.
                    taskTexts[i + 1].color = Color.red;
                }
            }

            SetCurStar();


        }

        public void SetBeAttack()
        {
            if (isCheckBeAttackTimes)
            {
                curBeAttackTimes++;

                // The goal fails on the hit that brings the count up to the limit; e.g. with
                // beAttackTimes 3, the third hit fails it.
                if (curBeAttackTimes >= beAttackTimes)
                {
                    isCheckBeAttackTimes = false;
                }
            }
        }

        public void SetCheckDoubleHit()
        {
            if (isCheckDoubleHit)
            {
                // The star is given at the moment the combo target is reached, not at FinishCheck,
                // and the stars are redrawn at once.
                if ( Data.self.curMaxComboNum >= DoubleHitTimes )
                {
                    isCheckDoubleHit = false;
                    starNum++;
                    SetCurStar();
                }
            }
        }

        public void FinishCheckTask()
        {
            // Clearing this flag fails the no-deaths goal; the next SetShowTaskState pass marks it
            // red.
            if (isCheckNoDeaths)
            {
                isCheckNoDeaths = false;
            }
        }
    }

}
