/*
 * Checks what the death overlay offers: the free revive, the diamond revive and pack purchase, the
 * death gift with its tap levels and countdown, the stronger and close buttons, and the level-0
 * revive lesson. Play optionally reboots with a package list, then taps through the title and role
 * select and waits out the load. Most tests alternate Die and Revive. Tests that need the diamond
 * panel or the gift first die and revive once, because in these tests the first death shows the
 * free revive. PaymentJoy records each charge id it is asked for, and MarkPaid lets a later charge
 * of that id succeed.
 */
using System;
using System.Linq;
using com.dorteza.PaymentSdkV2;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    // A chapter started as a user starts it, then the player's hp dropped to 0: the death overlay, its revive panel and its gift.
    public class DeathTests : GameTest
    {
        /// <summary>
        /// These are getters, so they read UiMgr again on every use and follow the new instances
        /// after a reboot.
        /// </summary>
        static DeadTop Top => UiMgr.Self.deadTop;
        static DeadPanel Panel => Top.deadPanel;
        static DeadGift Gift => Top.deadGift;

        // Title -> start -> role select start (role chosen by the game's own ShowRole) -> the load and start dialogue.
        static void Play(bool packages = false, int role = 0)
        {
            if (packages)
            {
                // The variable is set before the reboot so the new game reads it; with it an extra
                // panel opens at the title and is closed below.
                Environment.SetEnvironmentVariable("GAME_PACKAGE_LIST", PackageList);
                Example.Game.Boot();
            }
            Run(2.6f);
            if (packages) Tap(UiMgr.Self.xcPanel.transform.Find("close"));
            Tap(UiMgr.Self.startPanel.StartBtn.GetChild(0));
            // ShowRole picks the role the same way the role screen's own code does.
            if (role > 0) UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(role);
            Tap(UiMgr.Self.roleSelectPanel.startBtn);
            // The 8 s covers the load and the start dialogue.
            Run(8);
        }

        static void Die()
        {
            // Hp is set to 0 directly, and the 0.1 s run lets the game notice the death.
            Player.self.curHp = 0;
            Run(0.1f);
        }

        static void Revive()
        {
            Tap(Panel.fuhuo);
            // The revive restores hp only after a delay of about 1 s, so the run must last at
            // least that long.
            Run(1.1f);
        }

        static void TapGift(int times)
        {
            // The tap goes to the parent of normal, the area that counts gift taps.
            for (int i = 0; i < times; i++) Tap(Gift.normal.transform.parent);
            Run(0.1f);
        }

        [Fact]
        public void DeathOpensTheOverlayAndAFreeReviveBringsThePlayerBack()
        {
            Play();
            Assert.Equal(1f, Time.timeScale);
            Die();
            Assert.True(Shown(Top) && Shown(Panel) && Shown(Panel.freeTF) && !Shown(Panel.diamondTF) && !Shown(Gift));
            Assert.Equal(0f, Time.timeScale);
            Assert.False(Data.self.bgAS.isPlaying);
            // The overlay pushes a dead entry onto UiPos, and the entry is gone again after the
            // revive.
            Assert.Equal(LogUiPos.dead, UiMgr.Self.UiPos.Last());
            Assert.Equal(Top.DeadAudioClip, Data.self.speakAS.clip);
            Assert.Equal("本次复活免费，点击复活继续战斗", UiMgr.Self.teachPanel.explainText.text);

            Tap(Panel.fuhuo);
            Assert.False(Shown(Top) || Shown(UiMgr.Self.teachPanel));
            Assert.Equal(1f, Time.timeScale);
            Assert.Empty(UiMgr.Self.UiPos);
            Assert.Equal(1, PlayerPrefs.GetInt("saveIsFirstDead"));
            Assert.Equal(Panel.resurgenceClip, Data.self.speakAS.clip);
            Assert.True(Data.self.bgAS.isPlaying && Data.self.bgAS.clip == UiMgr.Self.gameBgAudioClip);
            // Hp is still 0 at 0.9 s and is 50 by 1.1 s, so the free revive restores 50 after a
            // delay between those times.
            Run(0.9f);
            Assert.Equal(0f, Player.self.curHp);
            Run(0.2f);
            Assert.Equal(50f, Player.self.curHp);
            Assert.False(Shown(Top));
            NoErrors();
        }

        // Error path: a diamond revive short of diamonds asks to buy the pack for the shortfall; unpaid, nothing changes.
        [Fact]
        public void ADiamondReviveSpendsDiamondsAndBuysThePackOnlyWhenPaid()
        {
            Play();
            Die();
            Revive();
            Die();
            Assert.True(Shown(Panel.diamondTF) && !Shown(Panel.freeTF) && !Shown(UiMgr.Self.teachPanel));
            Revive();
            Assert.Equal(10, (int)Data.self.saveDiamond);
            // The diamond revive restores 100 hp, where the free one restored 50.
            Assert.Equal(100f, Player.self.curHp);
            Assert.False(Shown(Top));

            Die();
            // With 5 diamonds the revive cannot be paid for, so the purchase question opens.
            Data.self.saveDiamond = 5;
            Tap(Panel.fuhuo);
            Assert.Equal("是否花费2元购买20钻石？", UiMgr.Self.secondSurePanel.tipText.text);
            Tap(UiMgr.Self.secondSurePanel.sureBtn);
            Run(1.1f);
            // The single recorded charge has id 3; it was not paid, so diamonds, overlay and hp
            // are unchanged.
            Assert.Equal(new[] { 3 }, PaymentJoy.Charges);
            Assert.Equal(5, (int)Data.self.saveDiamond);
            Assert.True(Shown(Top) && Shown(Panel));
            Assert.Equal(0f, Player.self.curHp);

            PaymentJoy.MarkPaid(3);
            Tap(Panel.fuhuo);
            Tap(UiMgr.Self.secondSurePanel.sureBtn);
            Run(1.2f);
            // The paid pack brings 5 up to 25, which is saved as Diamond; the revive then spends
            // 10, leaving 15.
            Assert.Equal(15, (int)Data.self.saveDiamond);
            Assert.Equal(25, PlayerPrefs.GetInt("Diamond"));
            Assert.False(Shown(Top));
            Assert.Equal(100f, Player.self.curHp);
            NoErrors();
        }

        // Never to a payer or after the mao pack; at most DeadGiftBox's three (3) a session, by chance; else the revive panel.
        [Fact]
        public void LaterDeathsOfferTheDeathGiftByItsRules()
        {
            Play(true);
            Die();
            // The first death of the session shows no gift.
            Assert.False(Shown(Gift));
            Revive();
            Data.self.saveDiamond = 1000;
            // Exactly one of gift and revive panel is shown, and closing the gift falls back to
            // the panel; the function returns whether the gift came up.
            bool Death()
            {
                Die();
                bool gift = Shown(Gift);
                Assert.NotEqual(gift, Shown(Panel));
                if (gift) Tap(Gift.close);
                Assert.True(Shown(Panel));
                Revive();
                return gift;
            }
            Data.self.savePayNum = 1;
            Assert.False(Death() || Death());
            Data.self.savePayNum = 0;
            Data.self.saveYiMao = true;
            Assert.False(Death() || Death());
            Data.self.saveYiMao = false;
            // Of 12 deaths exactly 3 bring the gift, and at least one gift comes after a death
            // without one, so the gifts are not just the first three deaths.
            bool[] gifts = Enumerable.Range(0, 12).Select(i => Death()).ToArray();
            Assert.Equal(3, gifts.Count(g => g));
            Assert.Contains(false, gifts.Take(Array.LastIndexOf(gifts, true)));
            NoErrors();
        }

        [Fact]
        public void APaidReviveScreenShowsTheRoleOfferTheBagsAndAGift()
        {
            Play(true);
            Die();
            Revive();
            Data.self.savePayNum = 1;
            Die();
            Assert.True(Shown(Panel.diamondTF) && Shown(Panel.sg_petbagTF));
            Assert.True(Shown(UiMgr.Self.timeLimit));
            // The offer text is built from entry 18 of ReadData's table: its name, its price and
            // the yuan suffix.
            Assert.Equal(ReadData.self.DicData[18].name + " " + ReadData.self.DicData[18].Price + "元", UiMgr.Self.timeLimit.offerText.text);
            Assert.False(Shown(UiMgr.Self.vipPanel));
            Tap(UiMgr.Self.timeLimit.close);
            Revive();

            // Owning weapon 3 replaces the time-limited offer with the VIP panel.
            Data.self._savePlayers[0].saveWeapons[3].isHave = true;
            Die();
            Assert.False(Shown(UiMgr.Self.timeLimit));
            Assert.True(Shown(UiMgr.Self.vipPanel));
            NoErrors();
        }

        [Fact]
        public void GetStrongerOpensRoleOrWeaponSelectAndCloseEndsTheChapter()
        {
            Play();
            Die();
            Tap(Panel.strong);
            Assert.True(Shown(UiMgr.Self.roleSelectPanel) && Shown(UiMgr.Self.roleSelectPanel.movePlayer.roles[0]));
            Assert.Contains(EngineHost.Log, l => l.StartsWith("PageLog") && l.Contains("\\u4EBA\\u7269\\u9009\\u62E9"));
            Tap(UiMgr.Self.roleSelectPanel.closeBtn);
            Assert.False(Shown(UiMgr.Self.roleSelectPanel) || Shown(UiMgr.Self.startPanel));
            // At level 10, the stronger button opens weapon select instead of role select.
            Data.self._savePlayers[0].level = 10;
            Tap(Panel.strong);
            Assert.True(Shown(UiMgr.Self.weaponSelectPanel));
            Assert.Contains(EngineHost.Log, l => l.StartsWith("PageLog") && l.Contains("\\u6B66\\u5668\\u9009\\u62E9"));
            Tap(UiMgr.Self.weaponSelectPanel.closeBtn);

            Tap(Panel.close);
            Assert.False(Shown(UiMgr.Self.gamePanel));
            // Close ends the chapter: the game is over and the load panel opens while the overlay
            // stays up until the scene changes.
            Assert.True(Data.self.isGameOver && Shown(UiMgr.Self.loadPanel) && Shown(Top));
            Assert.Contains(EngineHost.Log, l => l.StartsWith("DeathLog") && l.Contains("\"capterLevel\":1"));
            // After 5 s the Clear scene is active, the role screen shows with the UI music and
            // time runs again.
            Run(5);
            Assert.Equal("Clear", SceneManager.GetActiveScene().name);
            Assert.False(Shown(Top) || Shown(UiMgr.Self.loadPanel));
            Assert.True(Shown(UiMgr.Self.roleSelectPanel));
            Assert.Equal(UiMgr.Self.uiBgAudioClip, Data.self.bgAS.clip);
            Assert.Equal(1f, Time.timeScale);
            NoErrors();
        }

        // Unpaid, the 10th tap's charge 17 fails and the countdown goes on; 28 taps revive. Paid, the pack and the revive panel.
        [Fact]
        public void DeathGiftTapsReviveAndItsPaidTapGrantsThePack()
        {
            Play(true);
            Die();
            Revive();
            Die();
            Assert.True(Shown(Gift) && Shown(Gift.finger));
            Assert.Equal(("00", "10", 1f), (Gift.Minute.text, Gift.Second.text, Gift.maskImage.fillAmount));
            TapGift(4);
            Assert.Equal(1, Gift.levels.Count(l => l.activeSelf));
            Assert.False(Shown(Gift.finger));
            // The tap count is now 11 and the second level is reached although charge 17 failed.
            TapGift(7);
            Assert.Equal(new[] { 17 }, PaymentJoy.Charges);
            Assert.Equal(2, Gift.levels.Count(l => l.activeSelf));
            Run(1.5f);
            Assert.Equal("09", Gift.Second.text);
            // After 27 taps six levels are lit and the gift is still open; the 28th tap revives.
            TapGift(16);
            Assert.Equal(6, Gift.levels.Count(l => l.activeSelf));
            Assert.True(Shown(Gift));
            TapGift(1);
            Assert.False(Shown(Top));
            Run(1.1f);
            Assert.Equal(100f, Player.self.curHp);

            Die();
            Assert.True(Shown(Gift));
            PaymentJoy.MarkPaid(17);
            // With charge 17 paid, 10 taps grant the pack and hand over to the revive panel rather
            // than reviving: hp stays 0.
            TapGift(10);
            Assert.False(Shown(Gift));
            Assert.True(Shown(Panel) && Shown(Panel.diamondTF));
            Assert.Equal((1900, 40), ((int)Data.self.saveCoin, (int)Data.self.saveDiamond));
            Assert.True(Data.self._savePlayers[0].saveWeapons[1].isHave && Data.self.saveYiMao);
            Assert.Equal(1, PlayerPrefs.GetInt("saveYiMao"));
            Assert.Equal(0f, Player.self.curHp);
            NoErrors();
        }

        // Error path: the gift's time runs out and the revive panel takes over.
        [Fact]
        public void TheDeathGiftRunningOutOfTimeFallsBackToTheRevivePanel()
        {
            Play(true);
            Die();
            Revive();
            Die();
            Assert.True(Shown(Gift));
            // At 13.2 s the gift still shows 01 and a tenth of its mask; within 2 s more it
            // closes.
            Run(13.2f);
            Assert.True(Shown(Gift));
            Assert.Equal(("01", 0.1f), (Gift.Second.text, Gift.maskImage.fillAmount));
            Run(2);
            Assert.False(Shown(Gift));
            Assert.True(Shown(Top) && Shown(Panel) && Shown(Panel.diamondTF));
            // The revive panel that takes over keeps the game paused.
            Assert.Equal(0f, Time.timeScale);
            NoErrors();
        }

        // Error path: a role at level 0 gets one free revive taught by the Resurgence tutorial, then pays.
        [Fact]
        public void ADeathWithARoleAtLevelZeroTeachesOneFreeRevive()
        {
            Play(role: 1);
            Die();
            Assert.True(Shown(Panel) && Shown(Panel.freeTF));
            Assert.Equal("主角昏迷了，点击复活", UiMgr.Self.teachPanel.explainText.text);
            Revive();
            // This free revive restores 60 hp, not the 50 seen for role 0.
            Assert.Equal(60f, Player.self.curHp);
            // Only the resurgence lesson is marked as done; saveIsFirstDead stays 0.
            Assert.Equal((1, 0), (PlayerPrefs.GetInt("saveIsTeachResurgence"), PlayerPrefs.GetInt("saveIsFirstDead")));
            Die();
            Assert.True(Shown(Panel) && Shown(Panel.diamondTF));
            Assert.False(Shown(UiMgr.Self.teachPanel));
            NoErrors();
        }
    }
}
