using System.Linq;
using GamePanel;
using UnityEngine;
using Xunit;
using TaskType = ChapterMgr.TaskType;
using Teach = TeachPanel.TeachEnum;

namespace Tests
{
    public class ChapterTests : GameTest
    {
        // As a user, the chapters before passed: the title's start, the role screen's start pays and loads it (~3.4 s);
        // past the entrance (1.5 s), a double tap skips the start dialogue.
        static void Play(int chapterI, bool skip = true)
        {
            Data.self.savePassChapterI = chapterI - 1;
            ToChapter();
            Run(3.6f);
            if (!skip) return;
            Run(1.6f);
            Tap(Ui.dialogue);
            Tap(Ui.dialogue);
        }

        static T Hud<T>() where T : Component => Ui.gamePanel.GetComponentInChildren<T>(true);
        static string Texts(TaskShow t) => string.Join("|", System.Array.ConvertAll(t.taskTexts, x => x.text)) + "|" + System.Array.FindAll(t.threeStars, x => x.sprite == t.sprites[1]).Length;

        [Fact]
        public void StartingAChapterPaysLoadsItAndOpensTheHud()
        {
            Data d = Data.self;
            Run(2.6f);
            Assert.True(d.bgAS.isPlaying);
            d.curKillEnemyNum = 7;
            Tap(Ui.startPanel.StartBtn.GetChild(0));
            Tap(Ui.roleSelectPanel.startBtn);
            Assert.False(Shown(Ui.roleSelectPanel) || d.bgAS.isPlaying);
            Assert.Equal(new[] { 900, 15, 900 }, new int[] { d.saveCoin, d.saveStrength, PlayerPrefs.GetInt("Coin") });
            Run(1.5f);
            Assert.Equal("44%", Ui.loadPanel.ProgressText.text);
            Run(2.1f);
            Assert.True(!Shown(Ui.loadPanel) && Ui.loadPanel.ProgressText.text == "100%");
            Assert.Equal((0, -1, GameMode.Run, 1f), (d.curKillEnemyNum, d.curPetI, d.curGameMode, Time.timeScale));
            Assert.Equal(GameObject.Find("StartPoint").transform.position, Player.self.transform.position);
            Assert.Equal(Vector3.one * 1000, GameObject.Find("BG(Clone)").transform.position);
            Assert.True(Shown(Ui.gamePanel) && d.bgAS.isPlaying && d.bgAS.clip.name == "chapterBg0");
            NoErrors();
        }

        [Fact]
        public void AChapterStartShortOfStrengthOrCoinsIsRefused()
        {
            Data d = Data.self;
            d.saveStrength = 4;
            ToChapter();
            Assert.Equal("体力不足", Ui.tipPanel.tipText.text);
            Tap(Ui.tipPanel.sure);
            d.saveCoin = 99;
            Tap(Ui.roleSelectPanel.startBtn);
            Assert.Equal("金币不足", Ui.tipPanel.tipText.text);
            Assert.Equal(new[] { 99, 4 }, new int[] { d.saveCoin, d.saveStrength });
            Assert.True(Shown(Ui.roleSelectPanel) && !Shown(Ui.loadPanel));
            NoErrors();
        }

        // Chapter 2 not passed lends the last pet at max level; else the carried one. A build started in chapter 1
        // (isDirectStart): passed, it has no start dialogue.
        [Fact]
        public void PetsAndDirectStart()
        {
            Play(1);
            Assert.Equal(new[] { 4, 15, -1, 4 }, new int[] { Data.self.curPetI, Data.self.savePetLevels[4], Data.self.savePetI, Pet.self.id });
            Example.Game.Boot();
            Data.self.savePetI = 2;
            Play(2);
            Assert.Equal(2, Pet.self.id);
            Example.Game.Boot(directStart: true);
            Data.self.savePassChapterI = 0;
            Run(0.1f);
            Assert.True(!Shown(Ui.startPanel) && Shown(Ui.gamePanel));
            Assert.Equal(new[] { 0, 1000, 20 }, new int[] { Data.self.curChapterI, Data.self.saveCoin, Data.self.saveStrength });
            Player.self.IsDisControl = true;  // as the entrance holds him
            Run(2.6f);  // the intro camera's frozen 1 s, then the entrance's 1.5 s
            Assert.True(!Shown(Ui.dialogue) && !Player.self.IsDisControl && Time.timeScale == 1);
            NoErrors();
        }

        // The timed chapter's goal follows UiMgr's countdown and holds at 00:00, where it is won; a LimitTime task fails at 0.
        [Fact]
        public void TimeRunsOut()
        {
            Play(3);
            ChapterGoal goal = Hud<ChapterGoal>();
            Assert.Equal("(00:58)", goal.m.text + ":" + goal.s.text);
            Run(60f);
            Assert.Equal("(00:00)", goal.m.text + ":" + goal.s.text);
            Assert.True(Ui.curRemainGameTime == 0 && Data.self.isGameWin);
            Example.Game.Boot();
            Play(2);
            TaskShow task = Hud<TaskShow>();
            Assert.Equal("(0/1) 剩余时间 01:28", Hud<ChapterGoal>().goal.text + " " + task.timeText.text + " " + task.m.text + ":" + task.s.text);
            Assert.False(Shown(task.taskTexts[2]));
            Run(89f);
            Assert.Equal(("剩余时间   未完成", Color.red), (task.timeText.text, task.timeText.color));
            Assert.False(Shown(task.m) || Shown(task.s) || Shown(task.colon));
            NoErrors();
        }

        // The all-passed build (chapter 30 passed): the start pays and plays the 30th chapter, a boss chapter, again.
        [Fact]
        public void TheAllPassedBuildStartsTheLastChapterAgain()
        {
            Example.Game.Boot(setup: d => d.build.isAllChapterPass = true);
            Data.self.saveCoin = 3000;
            ToChapter();
            Run(3.6f);
            Assert.Equal((29, 0), (Data.self.curChapterI, (int)Data.self.saveCoin));
            Assert.True(ChapterMgr.self.mainChapters[29].isBoss && Shown(Ui.gamePanel) && GameObject.Find("RoomEnemy"));
            NoErrors();
        }

        // Chapter 1: its goal (reach the end); its tasks (hp above 30 %, no death) standing at a win give three stars.
        [Fact]
        public void AWinWithItsTasksStandingGivesThreeStars()
        {
            Play(0);
            ChapterGoal goal = Hud<ChapterGoal>();
            Assert.True(Shown(goal.reachEnd) && !Shown(goal.killBoss) && !Shown(goal.goal) && !Shown(goal.m));
            TaskShow task = Hud<TaskShow>();
            Assert.Equal("关卡进度   未完成|剩余血量   30%|死亡次数   0|0", Texts(task));
            Player.self.curHp = 31;
            task.CheckHp();
            task.FinishCheck(true);
            Assert.Equal("关卡进度   完成|剩余血量   30%|死亡次数   0|3", Texts(task));
            NoErrors();
            // A chapter of one task: shown alone, two stars at a win.
            Example.Game.Boot();
            ChapterMgr.self.mainChapters[0].tasks = ChapterMgr.self.mainChapters[0].tasks.Take(1).ToArray();
            Play(0);
            task = Hud<TaskShow>();
            task.FinishCheck(true);
            Assert.Equal("关卡进度   完成|剩余血量   30%||2", Texts(task));
            NoErrors();
        }

        // Hp down to the threshold and a death fail their tasks; hits fail at the count; a combo's star comes at once; a
        // loss gives none. ChapterMgr's queries and table check.
        [Fact]
        public void TasksFailOrPassByTheirRules()
        {
            Play(0);
            TaskShow task = Hud<TaskShow>();
            ChapterMgr mgr = ChapterMgr.self;
            Player.self.curHp = 30;
            task.CheckHp();
            task.FinishCheckTask();
            Run(0.1f);
            task.FinishCheck(true);
            Assert.Equal("关卡进度   完成|剩余血量   未完成|死亡次数   未完成|1", Texts(task));
            Assert.Equal((true, false), (mgr.GetIsMissionPass(0), mgr.GetIsMissionPass(1)));
            Assert.Equal((0, 1, -1), (mgr.GetIsHaveAssignTypeTask(TaskType.Blood), mgr.GetIsHaveAssignTypeTask(TaskType.NoDeaths), mgr.GetIsHaveAssignTypeTask(TaskType.DoubleHit)));
            Example.Game.Boot();
            Play(1);
            task = Hud<TaskShow>();
            task.SetBeAttack();
            task.SetBeAttack();
            Data.self.curMaxComboNum = 2;
            task.SetCheckDoubleHit();
            Run(0.1f);
            Assert.Equal("关卡进度   未完成|被击次数   (2/3)次|连击次数   (2/3)次|0", Texts(task));
            task.SetBeAttack();
            Data.self.curMaxComboNum = 3;
            task.SetCheckDoubleHit();
            Run(0.1f);
            task.FinishCheck(false);
            Run(0.1f);
            Assert.Equal("关卡进度   未完成|被击次数   未完成|连击次数   完成|1", Texts(task));
            NoErrors();
            GameObject other = new GameObject();
            other.SetActive(false);
            other.AddComponent<ChapterMgr>().mainChapters = new[] { mgr.mainChapters[0], new ChapterMgr.Chapter { tasks = new[] { new ChapterMgr.Task { taskType = TaskType.LimitTime } } } };
            other.SetActive(true);
            Assert.Equal("关卡2任务设置错误，第一个任务不能是限时任务！", EngineHost.Errors.Last());
        }

        // Role 2's HUD: portrait, hp bar, balances (a coin at z 3), the entrance, then the dialogue, which two taps 0.6 s apart
        // (the game paused) do not skip and a second within 0.5 s does.
        [Fact]
        public void TheHudFollowsTheRoleAndTheEntranceEndsInTheDialogue()
        {
            Ui.roleSelectPanel.movePlayer.ShowRole(1);
            Play(0, false);
            HeadIma head = Hud<HeadIma>();
            ChuChang entrance = Hud<ChuChang>();
            CoinDiamond bar = Hud<CoinDiamond>();
            Assert.Equal("head1 name1 900 20", head.headIma.sprite.name + " " + entrance.guoBaoName.texture.name + " " + bar.CoinText.text + " " + bar.DiamondText.text);
            Assert.True(Shown(entrance.guoBaos[1]) && !Shown(Hud<AutoFight>().ChildrenTF) && !Shown(Ui.dialogue));
            Run(1.4f);
            Tap(Ui.dialogue);
            Run(0.6f);
            Tap(Ui.dialogue);
            Assert.True(Shown(Ui.dialogue));
            Tap(Ui.dialogue);
            Assert.True(!Shown(Ui.dialogue) && Time.timeScale == 1);
            Player.self.curHp = 30;
            Player.self.transform.position = new Vector3(0, 0, 3);
            Run(0.1f);
            Assert.Equal((0.25f, "901"), (head.curHpIma.fillAmount, bar.CoinText.text));
            NoErrors();
        }

        // The boss goal. Auto attack shows in Attack mode once chapter 3 is passed: VIP3 toggles it, others get the VIP
        // panel. The weapon button (no caller in src): its panel. The fly lesson: a pause until a 1.5 px drag.
        [Fact]
        public void HudButtonsFollowTheirRules()
        {
            Play(4);
            Assert.True(Shown(Hud<ChapterGoal>().killBoss));
            AutoFight auto = Hud<AutoFight>();
            Assert.False(Shown(auto.ChildrenTF));
            Player.self.transform.position = new Vector3(0, 0, 57);
            Run(0.1f);
            Assert.True(Shown(auto.NotFight) && !Shown(auto.AlreadyFight) && !Shown(auto.Tip));
            Tap(auto.notAuto);
            Assert.True(Shown(Ui.vipPanel) && Time.timeScale == 0);
            Tap(Ui.vipPanel.close);
            Data.self.saveIsVip3 = true;
            Tap(auto.notAuto);
            Assert.True(Player.self.isAutoAttack && Shown(auto.Tip) && Shown(auto.AlreadyFight));
            Tap(auto.alreadyAuto);
            Assert.False(Player.self.isAutoAttack || Shown(auto.Tip));
            WeaponBtn btn = Hud<WeaponBtn>();
            btn.SetPlayerIandWeaponI(0, 2);
            Assert.Equal(("weapon01", new Vector3(2, 2, 1)), (btn.weaponImg.texture.name, btn.transform.localScale));
            Tap(btn);
            Assert.True(Ui.pickUpPanel.weaponImg.texture.name == "weapon01" && Time.timeScale == 0);
            Tap(Ui.pickUpPanel.close);
            FlyTeach fly = Hud<FlyTeach>();
            fly.gameObject.SetActive(true);
            EngineHost.Drag(fly.gameObject, 1);
            Assert.True(Shown(fly) && Time.timeScale == 0);
            EngineHost.Drag(fly.gameObject, -2);
            Assert.True(!Shown(fly) && Time.timeScale == 1);
            NoErrors();
        }

        // Paused, a character each 0.05 s (two frames here), 0.5 s between lines, the speaker's portrait; it closes 0.5 s
        // after the last line and hands the player control.
        [Fact]
        public void TheStartDialoguePlaysAndHandsOverControl()
        {
            Play(0, false);
            Player.self.IsDisControl = true;  // as the entrance holds him
            Dialogue dia = Ui.dialogue;
            Run(1.35f);
            Assert.Equal((0f, "出", true, false), (Time.timeScale, dia.dialogueText.text, Shown(dia.dialogheHeadIma[0]), Shown(dia.dialogheHeadIma[1])));
            Run(0.2f);
            Assert.Equal("出发！", dia.dialogueText.text);
            Run(0.5f);
            Assert.True(dia.dialogueText.text == "小" && Shown(dia.dialogheHeadIma[1]) && !Shown(dia.dialogheHeadIma[0]));
            Run(1f);
            Assert.True(Shown(dia) && Player.self.IsDisControl);
            Run(0.6f);
            Assert.True(!Shown(dia) && !Player.self.IsDisControl && Time.timeScale == 1);
            NoErrors();
        }

        // A first death (DeadTop opened as a death opens it) teaches the revive: its button over the overlay,
        // the hand flying to it, the text at the bottom; tapping it puts it back and ends the lesson.
        [Fact]
        public void TheReviveLessonPointsAtTheButtonUntilItIsTapped()
        {
            Play(0);
            TeachPanel tp = Ui.teachPanel;
            DeadPanel dp = Ui.deadTop.deadPanel;
            dp.fuhuo.transform.localPosition = new Vector3(100, -200, 0);
            Ui.deadTop.gameObject.SetActive(true);
            Assert.True(tp.isTeaching && dp.fuhuo.transform.parent == tp.transform && tp.explainTF.localPosition.y == -220);
            Run(0.4f);
            Assert.Equal(dp.fuhuo.transform.position, tp.HandParentRTF.position);
            Tap(dp.fuhuo);
            Assert.False(Shown(tp) || tp.isTeaching);
            Assert.Equal((dp.transform, dp.strong.transform.GetSiblingIndex() + 1), (dp.fuhuo.transform.parent, dp.fuhuo.transform.GetSiblingIndex()));
            NoErrors();
        }

        // Stages of our own (as the inspector holds them): top text, drag hand, pause; middle text, click hand. Another
        // lesson is refused while one runs; the same restarts; hiding keeps it running.
        [Fact]
        public void TutorialStagesStepAndRefuseAnother()
        {
            TeachPanel tp = Ui.teachPanel;
            Transform stop = Ui.gamePanel.stopBtn.transform, knob = Ui.gamePanel.joystickKnob, hud = stop.parent;
            TeachPanel.TeachMove[] Move(Transform t) => new[] { new TeachPanel.TeachMove { TeachTF = t, OriginalParentTF = hud, TargetTopTF = tp.BgRTF } };
            tp.gameTeachStages = new[]
            {
                new TeachPanel.TeachStage { _teachMoves = Move(stop), ExplainString = "拖动", _handEnum = TeachPanel.HandEnum.Drag, FingerUp = true, isPause = true },
                new TeachPanel.TeachStage { _teachMoves = Move(knob), ExplainString = "点击", _explainEnum = TeachPanel.ExplainEnum.Middle },
            };
            tp.SetStartTeach(Teach.Game);
            tp.SetStartTeach(Teach.Dead);
            Assert.Equal((Teach.Game, tp.transform, 0f, "拖动", 150f, 0.65f), (tp.curTeachEnum, stop.parent, Time.timeScale, tp.explainText.text, tp.explainTF.localPosition.y, tp.HandParentRTF.localScale.x));
            Assert.True(tp.handDoMoveRectUp.enabled && Shown(tp.Upfinger));
            tp.SetCheckAndNextTeach(Teach.Game);
            Assert.Equal((hud, 0, tp.transform, 1f, -50f), (stop.parent, stop.GetSiblingIndex(), knob.parent, Time.timeScale, tp.explainTF.localPosition.y));
            Assert.True(tp.handDoScale.enabled && Shown(tp.Downfinger));
            tp.SetStartTeach(Teach.Game);
            Assert.Equal((0, tp.transform), (tp.curStageI, stop.parent));
            tp.SetHideLastTeach();
            Assert.Equal((hud, false, true), (stop.parent, Shown(tp), tp.isTeaching));
            tp.SetCheckAndNextTeach(Teach.Game);
            tp.SetCheckAndNextTeach(Teach.Game);
            Assert.Equal((hud, false, false), (knob.parent, Shown(tp), tp.isTeaching));
            NoErrors();
        }
    }
}
