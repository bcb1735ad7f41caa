/*
 * Runs the in-chapter HUD: joystick drag and the attack buttons set state that other code reads
 * through JoystickDir and IsAttackDown, and each LateUpdate counts cleared rooms as waves, shows
 * the boss dialogue once when the player is near, and tests the chapter goal. OnEnable must run
 * first, since it records the start z, the end point, the boss and one clear flag per room. A met
 * goal calls SetWin, which pays out, stores stars and progress, saves, and starts a coroutine on
 * UiMgr that waits for the end dialogue, pauses, then swaps this panel for the win panel.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GamePanel
{
    // 游戏内界面：摇杆、攻击按钮与暂停按钮；检查通关目标，达成后结算并打开胜利界面
    public class GamePanel : MonoBehaviour
    {
        public GameObject stopBtn;
        public Transform joystickKnob;
        // 摇杆最大偏移与死区
        public float joystickRadius, joystickDeadZone;
        public TaskShow taskShow;
        public FlyTeach flyTeach;
        public ChapterGoal chapterGoal;
        // 胜利界面上的奖励与星级文本
        public Text winText;
        // 主角离首领多近时出现首领对白
        public float bossNearDistance;
        private float startZ, dragStartX;
        private bool isRunAttackDown, isAttackDown, isBossMet;
        private Transform endPointTF;
        private Enemy boss;
        // 每个攻击房间的敌人是否已全灭（一波）
        private bool[] isRoomClear;

        public GameMode TemGameMode => Data.self.curGameMode;

        // 摇杆方向：1 向右，-1 向左，0 在死区内
        public int JoystickDir => Mathf.Abs(joystickKnob.localPosition.x) > joystickDeadZone ? (joystickKnob.localPosition.x > 0 ? 1 : -1) : 0;

        // 按住任一攻击按钮
        public bool IsAttackDown => isRunAttackDown || isAttackDown;

        void OnEnable()
        {
            // Taken on every enable, so GetPlayerRunDistance measures from the latest opening.
            startZ = Player.self.transform.position.z;
            // GameObject.Find sees only active objects; with none found, a normal non-boss
            // chapter's reach-the-end goal cannot be met.
            GameObject endPoint = GameObject.Find("EndPoint");
            endPointTF = endPoint != null ? endPoint.transform : null;
            boss = null;
            // FindObjectsOfType returns active objects only; if several are bosses, the last one
            // listed is kept.
            foreach (Enemy enemy in FindObjectsOfType<Enemy>())
            {
                if (enemy.isBoss)
                {
                    boss = enemy;
                }
            }
            isBossMet = false;
            // One flag per camera room, all starting false, so each room adds at most one wave.
            isRoomClear = new bool[CameraMgr.self.rooms.Length];
        }

        // 界面关闭时松开摇杆与攻击按钮
        void OnDisable()
        {
            // Clears the held inputs so none stays pressed while the panel is closed.
            SetJoySticMove();
            SetRunAttackMove();
            SetAttackMove();
        }

        // After the frame's updates, so that the task texts count this frame's hits before a win ends them.
        void LateUpdate()
        {
            // SetWin sets isGameWin, so after a win these checks stop and SetWin runs only once.
            if (Data.self.isGameWin || Data.self.isGameOver || Player.self.curHp <= 0)
            {
                return;
            }
            ChapterMgr.Chapter chapter = ChapterMgr.self.mainChapters[Data.self.curChapterI];
            for (int i = 0; i < isRoomClear.Length; i++)
            {
                // A dying Enemy deactivates itself and drops out of FindObjectsOfType, so a room
                // clears when its last enemy dies; a room with no enemies clears on the first
                // frame.
                if (!isRoomClear[i] && !GetIsHaveEnemy(CameraMgr.self.rooms[i]))
                {
                    isRoomClear[i] = true;
                    Data.self.curWaveI++;
                }
            }
            // isBossMet makes the dialogue and clip play once per enable.
            if (chapter.isBoss && boss != null && !isBossMet && Vector3.Distance(Player.self.myTF.position, boss.myTF.position) <= bossNearDistance)
            {
                isBossMet = true;
                UiMgr.Self.dialogue.setPlayerDialogue(UiMgr.DialogueEnum.BossDia);
                Data.self.SetPlayEffectAC(chapter.bossLockClip);
            }
            if (GetIsGoalMet(chapter))
            {
                SetWin(chapter);
            }
        }

        bool GetIsHaveEnemy(romArea room)
        {
            foreach (Enemy enemy in FindObjectsOfType<Enemy>())
            {
                // Inclusive range on z between the room's start and end markers.
                if (enemy.myTF.position.z >= room.start.position.z && enemy.myTF.position.z <= room.end.position.z)
                {
                    return true;
                }
            }
            return false;
        }

        // 通关目标：到达终点；击败首领；击杀n个敌人；达到n波；存活到限时结束
        bool GetIsGoalMet(ChapterMgr.Chapter chapter)
        {
            switch (chapter.chapterType)
            {
                case ChapterMgr.ChapterType.Normal:
                    if (chapter.isBoss)
                    {
                        // The boss stays referenced after deactivation, so its curHp still reads
                        // at or below 0 once killed.
                        return boss != null && boss.curHp <= 0;
                    }
                    return endPointTF != null && Player.self.myTF.position.z >= endPointTF.position.z;
                case ChapterMgr.ChapterType.KillAssignNumEnemy:
                    return Data.self.curKillEnemyNum >= chapter.assignNum;
                case ChapterMgr.ChapterType.KillAssignWave:
                    return Data.self.curWaveI >= chapter.assignWave;
                default:
                    // Every other chapter type is won by surviving until the remaining time
                    // reaches 0.
                    return UiMgr.Self.curRemainGameTime <= 0;
            }
        }

        /// <summary>
        /// The end dialogue (only a chapter not passed before has one), the stars, the gains (the
        /// first-pass multiple on a first pass), the pass and the chapter's best stars saved; the win panel once the
        /// dialogue has closed.
        /// </summary>
        void SetWin(ChapterMgr.Chapter chapter)
        {
            bool isFirstPass = Data.self.savePassChapterI < Data.self.curChapterI;
            Data.self.isGameWin = true;
            UiMgr.Self.dialogue.setPlayerDialogue(UiMgr.DialogueEnum.EndDia);
            chapterGoal.FinishCheck();
            taskShow.FinishCheck(true);
            CameraMgr.self.setWinCameraDepth();
            string gains = "";
            foreach (ChapterMgr.Chapter.WinGain gain in chapter.winGains)
            {
                // Random.Range with ints excludes the maximum, so the +1 makes maxNum reachable:
                // 10 and 20 give 10 to 20.
                int num = Random.Range(gain.minNum, gain.maxNum + 1);
                if (gain.isFirstAchive && isFirstPass)
                {
                    // The product is truncated: 15 with a multiple of 1.5 gives 22.
                    num = (int)(num * gain.achiveMultiple);
                }
                switch (gain.thingType)
                {
                    case ChapterMgr.Chapter.ThingType.Coin:
                        Data.self.saveCoin += num;
                        gains += "金币+" + num + " ";
                        break;
                    case ChapterMgr.Chapter.ThingType.Diamond:
                        Data.self.saveDiamond += num;
                        gains += "钻石+" + num + " ";
                        break;
                    case ChapterMgr.Chapter.ThingType.PetFood:
                        Data.self.savePetFood += num;
                        gains += "口粮+" + num + " ";
                        break;
                }
            }
            // One ★ character per star earned, after the gains text.
            winText.text = gains + new string('★', taskShow.starNum);
            if (isFirstPass)
            {
                Data.self.savePassChapterI = Data.self.curChapterI;
            }
            // Keeps the best star count, so a weaker replay does not lower it.
            Data.self.saveMissions[Data.self.curChapterI] = Mathf.Max(Data.self.saveMissions[Data.self.curChapterI], taskShow.starNum);
            Data.self.SetSaveData();
            UiMgr.Self.StartCoroutine(ShowWinPanel());
        }

        // 对白结束后暂停并打开胜利界面，游戏内界面随之关闭
        IEnumerator ShowWinPanel()
        {
            // Waits in real frames until the end dialogue is closed, then pauses.
            while (UiMgr.Self.dialogue.gameObject.activeSelf)
            {
                yield return null;
            }
            TimeScale.SetPause(true);
            UiMgr.Self.GameWinPanelTF.gameObject.SetActive(true);
            gameObject.SetActive(false);
        }

        // 玩家离本界面上次打开时所在位置的距离（z）
        public float GetPlayerRunDistance()
        {
            // Absolute, so moving backwards also counts as distance.
            return Mathf.Abs(Player.self.transform.position.z - startZ);
        }

        // 摇杆：从按下处拖动，摇杆跟着手指，偏移不超过半径
        public void SetBeginDrag(BaseEventData baseEventData)
        {
            // Uses the pointer's screen x, not the event data, as the drag origin.
            dragStartX = Input.mousePosition.x;
        }

        public void SetDrag(BaseEventData baseEventData)
        {
            // Only x moves: with a radius of 100, a drag of 150 puts the knob at 100.
            joystickKnob.localPosition = new Vector3(Mathf.Clamp(Input.mousePosition.x - dragStartX, -joystickRadius, joystickRadius), 0f, 0f);
        }

        public void SetJoySticMove()
        {
            joystickKnob.localPosition = Vector3.zero;
        }

        // 按下攻击按钮立即攻击，按住时按攻击间隔连续攻击
        public void SetRunAttackDown()
        {
            isRunAttackDown = true;
            Player.self.SetAttack();
        }

        public void SetAttackDown()
        {
            isAttackDown = true;
            Player.self.SetAttack();
        }

        public void SetRunAttackMove()
        {
            isRunAttackDown = false;
        }

        public void SetAttackMove()
        {
            isAttackDown = false;
        }

        public void SetStopBtn(bool isShow)
        {
            stopBtn.SetActive(isShow);
        }
    }
}
