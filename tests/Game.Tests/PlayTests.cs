using GamePanel;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Tests
{
    // A chapter played by hand: the HUD's joystick and attack buttons, hurt and death, the goals that win it, fly mode.
    public class PlayTests : InChapter
    {
        static GamePanel.GamePanel Hud => UiMgr.Self.gamePanel;
        static GameObject Knob => Hud.joystickKnob.gameObject;
        static GameObject AttackBtn => Find("Game/Canvas/GamePanel/attackBtn");
        static Enemy RoomEnemy => Find("RoomEnemy").GetComponent<Enemy>();
        static string Tasks => string.Join("|", System.Array.ConvertAll(Hud.taskShow.taskTexts, t => t.text));

        // Within the dead zone nothing moves; off centre the player runs that way at 5 a second, the knob held at its
        // radius; a drag back to the centre stops him.
        [Fact]
        public void TheJoystickRunsThePlayer()
        {
            Player p = StartChapter();
            EngineHost.Drag(Knob, 15);
            Run(0.5f);
            Assert.Equal(0, p.transform.position.z);
            EngineHost.Drag(Knob, 300);
            Run(1);
            Assert.Equal(100, Hud.joystickKnob.localPosition.x);
            Assert.Equal(5 * 32 / 30f, p.transform.position.z, 3);  // the drag's last two frames and 1 s
            Assert.True(p.isLookRight && p.curMoveV3.z > 0);
            Assert.Equal(902, (int)Data.self.saveCoin);  // the coins at 3 and 5 picked on the way
            EngineHost.Drag(Knob, -50);
            Run(0.5f);
            Assert.False(p.isLookRight);
            EngineHost.Drag(Knob, 0);
            float z = p.transform.position.z;
            Run(0.5f);
            Assert.Equal(z, p.transform.position.z);
            NoErrors();
        }

        // A hit lands only on an enemy in reach in front; held, the button hits again each 0.5 s; a gap over 1.5 s starts
        // the combo again; the kill leaves a gold coin.
        [Fact]
        public void AttacksKillWithACombo()
        {
            StartChapter();
            Put(66);
            Tap(AttackBtn);
            Assert.Equal(30, RoomEnemy.curHp);
            Put(62);
            Tap(AttackBtn);
            Assert.Equal((20f, 1, 1), (RoomEnemy.curHp, Data.self.curComboNum, Data.self.curMaxComboNum));
            Run(2);
            EventTrigger held = AttackBtn.GetComponent<EventTrigger>();
            held.OnPointerDown(null);
            Assert.Equal((10f, 1), (RoomEnemy.curHp, Data.self.curComboNum));
            Run(0.55f);
            Assert.Equal((0f, 2, 2, 1), (RoomEnemy.curHp, Data.self.curComboNum, Data.self.curMaxComboNum, Data.self.curKillEnemyNum));
            Assert.False(RoomEnemy.gameObject.activeSelf);
            Assert.Single(Object.FindObjectsOfType<Coin>(), c => c._coinEnum == Coin.CoinEnum.GoldCoin);
            held.OnPointerUp(null);
            NoErrors();
        }

        // Spikes and an enemy's touch each take 40 % of max hp, not under the shield; the Blood task fails at 20 %; at 0
        // the death overlay with its free revive and lesson, and the no-death task fails.
        [Fact]
        public void SpikesAndEnemiesHurtToDeath()
        {
            Player p = StartChapter();
            Put(10);
            Put(12);
            Assert.Equal(100, p.curHp);
            Run(5);
            Put(54);
            Assert.Equal(60, p.curHp);
            Put(62.6f);
            Assert.Equal(20, p.curHp);
            Assert.Contains("剩余血量   未完成", Tasks);
            Put(57);
            Put(54);
            Assert.True(Shown(UiMgr.Self.deadTop) && Shown(UiMgr.Self.deadTop.deadPanel.freeTF) && UiMgr.Self.teachPanel.curTeachEnum == TeachPanel.TeachEnum.Dead);
            Run(0.1f);
            Assert.Contains("死亡次数   未完成", Tasks);
            NoErrors();
        }

        // Chapter 1 reached its end: the end dialogue, three stars, the gains (diamonds x5 on a first pass), the pass
        // saved, then the paused win panel; "get stronger" leads back to role select with chapter 2 next. A build started
        // in chapter 1 wins it again without the dialogue or the multiple.
        [Fact]
        public void ReachingTheEndWinsTheChapter()
        {
            StartChapter();
            Put(75);
            Assert.True(Data.self.isGameWin && Shown(UiMgr.Self.dialogue) && Hud.taskShow.starNum == 3);
            Assert.Equal((0, 0), ((int)Data.self.savePassChapterI, PlayerPrefs.GetInt("PassChapterI")));
            Assert.InRange((int)Data.self.saveCoin, 950, 1000);
            Assert.Contains((int)Data.self.saveDiamond, new[] { 25, 30 });
            Run(3);
            Assert.True(Shown(UiMgr.Self.GameWinPanelTF) && !Shown(Hud) && Time.timeScale == 0);
            Assert.Equal("金币+" + (Data.self.saveCoin - 900) + " 钻石+" + (Data.self.saveDiamond - 20) + " ★★★", Hud.winText.text);
            Tap(Find("Game/Canvas/GameWinPanel/StrongBtn"));
            Tap(Find("Game/Canvas/StrongPanel/role"));
            Run(4);
            Assert.True(Shown(UiMgr.Self.roleSelectPanel) && !Shown(UiMgr.Self.GameWinPanelTF));
            Assert.Equal(1, Data.self.GetMaxUnlockChapterI());

            Example.Game.Boot(directStart: true, setup: d => PlayerPrefs.SetInt("PassChapterI", 0));
            Run(3);
            Put(75);
            Run(0.2f);
            Assert.True(Shown(UiMgr.Self.GameWinPanelTF) && !Shown(UiMgr.Self.dialogue));
            Assert.InRange((int)Data.self.saveDiamond, 21, 22);
            NoErrors();
        }

        // A win keeps the chapter's best stars, saved: 3 over an old 2; an old 3 over a replay's 2 (hp down to the threshold).
        [Fact]
        public void AWinKeepsTheBestStars()
        {
            int Win(int old, int hp)
            {
                Example.Game.Boot();
                StartChapter();
                Data.self.saveMissions[0] = old;
                Player.self.curHp = hp;
                Hud.taskShow.CheckHp();
                Put(75);
                return PlayerPrefs.GetInt("Missions0");
            }
            Assert.Equal(new[] { 3, 3 }, new[] { Win(2, 100), Win(3, 30) });
            Assert.Equal(2, Hud.taskShow.starNum);
            NoErrors();
        }

        // Chapter 2 counts kills up to its room's enemy: the bomb's, the convert prop's, then three quick hits, whose combo
        // meets the double-hit task, its text done at the win (three stars); won once, its gains granted once.
        [Fact]
        public void AKillCountGoalWinsOnce()
        {
            Data.self.savePassChapterI = 0;
            StartChapter();
            Put(14);
            Put(20);
            Put(62);
            Tap(AttackBtn);
            Tap(AttackBtn);
            Assert.Equal("(2/3)", Hud.chapterGoal.goal.text);
            Assert.False(Data.self.isGameWin);
            Tap(AttackBtn);
            Assert.True(Data.self.isGameWin && !Shown(Hud.chapterGoal.allTF));
            Assert.Equal("关卡进度   完成|被击次数   (0/3)次|连击次数   完成", Tasks);
            Assert.Equal(3, Hud.taskShow.starNum);
            int coins = Data.self.saveCoin;
            Run(5);
            Assert.Equal(coins, (int)Data.self.saveCoin);
            Assert.True(Shown(UiMgr.Self.GameWinPanelTF));
            NoErrors();
        }

        // The boss chapter: near the boss its dialogue and lock sound; its death wins, not the end point. The wave chapter:
        // its room's enemies all dead is a wave, which wins it.
        [Fact]
        public void TheBossAndWaveGoals()
        {
            Data.self.savePassChapterI = 3;
            StartChapter();
            Put(75);
            Assert.False(Data.self.isGameWin);
            Put(57);
            Assert.True(Shown(UiMgr.Self.dialogue) && Played()[0] == "bossLock");
            Run(4);
            Put(62);
            for (int i = 0; i < 3; i++) Tap(AttackBtn);
            Assert.True(Data.self.isGameWin);
            Example.Game.Boot();
            Data.self.savePassChapterI = 1;
            StartChapter();
            Put(62);
            for (int i = 0; i < 2; i++) Tap(AttackBtn);
            Assert.Equal((0, false), (Data.self.curWaveI, Data.self.isGameWin));
            Tap(AttackBtn);
            Assert.Equal((1, true), (Data.self.curWaveI, Data.self.isGameWin));
            NoErrors();
        }

        // A FlyModeP takes control: fly mode and its paused lesson; the swipe gives control back and the pet fires while
        // he flies on; the next FlyModeP lands him.
        [Fact]
        public void FlyModeFromOneFlyModePToTheNext()
        {
            Player p = StartChapter(2);
            Put(40);
            Assert.Equal((Player.StateEnum.FlyMode, GameMode.Fly, 0f), (p.curStateType, Data.self.curGameMode, Time.timeScale));
            Assert.True(p.IsDisControl && Shown(Hud.flyTeach));
            EngineHost.Drag(Knob, 100);
            EngineHost.Drag(Hud.flyTeach.gameObject, 2);
            Run(1);
            Assert.False(p.IsDisControl || Shown(Hud.flyTeach));
            Assert.True(p.transform.position.z > 44 && Shown("Bullet(Clone)") > 0);
            Put(48);
            Assert.Equal((Player.StateEnum.Run, GameMode.Run), (p.curStateType, Data.self.curGameMode));
            NoErrors();
        }

        // The role screen's endless button: no cost, the attack room with its own player, the chapter music.
        [Fact]
        public void TheEndlessButtonStartsTheEndlessChapter()
        {
            ToRole();
            Tap(UiMgr.Self.roleSelectPanel.endlessBtn);
            Run(3.6f);
            Assert.True(Shown(Hud) && Player.self != null && Data.self.curGameMode == GameMode.Attack);
            Assert.Equal((1000, 20), ((int)Data.self.saveCoin, (int)Data.self.saveStrength));
            Assert.True(Data.self.bgAS.isPlaying && Data.self.bgAS.clip == UiMgr.Self.gameBgAudioClip);
            NoErrors();
        }
    }
}
