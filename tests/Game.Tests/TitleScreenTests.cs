using System;
using System.IO;
using Start;
using UnityEngine;
using Xunit;
using PaymentJoy = com.dorteza.PaymentSdkV2.PaymentJoy;

namespace Tests
{
    public class TitleScreenTests : GameTest
    {
        static StartPanel Title => UiMgr.Self.startPanel;

        // A first start without internet: the save's first-start values, the player's number, the offline gift,
        // and the start, set and close buttons only once 2.5 s have passed.
        [Fact]
        public void TitleScreenComesUpAsAUserSeesIt()
        {
            StartPanel start = UiMgr.Self.startPanel;
            Run(2.4f);
            Assert.False(start.StartBtn.gameObject.activeSelf || start.SetBtn.gameObject.activeSelf || start.CloseBtn.gameObject.activeSelf);
            Run(0.2f);
            Assert.True(start.StartBtn.gameObject.activeInHierarchy && start.SetBtn.gameObject.activeInHierarchy && start.CloseBtn.gameObject.activeInHierarchy);
            Data data = Data.self;
            Assert.Equal(new[] { 1000, 20, 20, 1, -1 }, new int[] { data.saveCoin, data.saveDiamond, data.saveStrength, data._savePlayers[0].level, data.savePassChapterI });
            Assert.Equal(0, data.curPlayerI);
            Assert.True(data.saveIsMusic);
            Assert.Equal("玩家编号：" + LAldenia.Instance.UID, start.uidText.text);
            Assert.True(start.onLineBag.gameObject.activeInHierarchy);
            NoErrors();
        }

        // isClearData wipes the save before the load; isAllChapterPass opens chapter 29 and ends the tutorials.
        // The notice shows for a CU card or channel 2000000 only.
        [Fact]
        public void BuildFlagsAndTheNotice()
        {
            Run(0.1f);
            Assert.False(Title.GongGaoPanel.gameObject.activeSelf);
            Example.Game.Boot(setup: d => { PlayerPrefs.SetInt("Coin", 5); d.build.isClearData = d.build.isAllChapterPass = true; });
            Data data = Data.self;
            Assert.Equal(new[] { 1000, 29, 2 }, new int[] { data.saveCoin, data.savePassChapterI, data.saveGameTeachI });
            Assert.True(data.saveIsTeachWeaponSelect && data.saveIsFirstDead && data.saveIsTeachNormalAttack && data.saveIsSkills[2]);
            BootWith("GAME_CARD", "CU");
            Assert.True(Title.GongGaoPanel.gameObject.activeSelf);
            BootWith("GAME_CARD", null);
            BootWith("GAME_CHANNEL", "2000000");
            Assert.True(Title.GongGaoPanel.gameObject.activeSelf);
            NoErrors();
        }

        // Claim: 200 coins saved, mobile data on, the operator set up 3 s later. Back: the operator at once, no coins.
        [Fact]
        public void OfflineGiftClaimOrBack()
        {
            Run(0.1f);
            Tap(Title.onLineBag.getRewards);
            Assert.Equal(new[] { 1200, 1200, 0 }, new int[] { Data.self.saveCoin, PlayerPrefs.GetInt("Coin"), PaymentJoy.OperatorInits });
            Assert.True(PaymentJoy.MobileNetOn && !Title.onLineBag.gameObject.activeSelf);
            Run(3.1f);
            Assert.Equal(1, PaymentJoy.OperatorInits);
            BootWith("GAME_CARD", null);
            Tap(Title.onLineBag.back);
            Assert.Equal(new[] { 1, 1000 }, new int[] { PaymentJoy.OperatorInits, Data.self.saveCoin });
            Assert.False(Title.onLineBag.gameObject.activeSelf || PaymentJoy.MobileNetOn);
            NoErrors();
        }

        // Unticked, start is refused with a tip; ticked again, it opens role select with the start sound.
        [Fact]
        public void StartNeedsTheTickedConsent()
        {
            Run(2.6f);
            Tap(At("StartPanel/PolicyTick"));
            Assert.False(Title.AgreePrivetePolicy || Title.Image_Choose.enabled);
            Assert.StartsWith("请阅读并勾选", UiMgr.Self.panelShowTips.wordText.text);
            Run(1.6f);
            Tap(Title.StartBtn.GetChild(0));
            Assert.True(UiMgr.Self.panelShowTips.gameObject.activeSelf && !UiMgr.Self.roleSelectPanel.gameObject.activeSelf);
            Tap(At("StartPanel/PolicyTick"));
            Assert.True(Title.Image_Choose.enabled);
            Tap(Title.StartBtn.GetChild(0));
            Assert.True(UiMgr.Self.roleSelectPanel.gameObject.activeSelf && !Title.gameObject.activeSelf);
            Assert.Equal(UiMgr.Self.uiBtnAudioClip[2], Data.self.effectAS.played[^1]);
            Assert.Equal(new[] { "False", "True" }, EngineHost.Errors);
        }

        // The policy panel, shown on a first start: agree stores both keys, ticks and hides; close quits. The legal pages jump.
        [Fact]
        public void PolicyPanelAndLegalPages()
        {
            GameObject policy = At("UserPolicyPanel");
            Title.AgreePrivetePolicy = false;
            Title.RefreshLegalToogle();
            Tap(policy.transform.Find("Agree"));
            Assert.Equal(new[] { 1, 1 }, new[] { PlayerPrefs.GetInt("HasShowUserPolicy"), PlayerPrefs.GetInt("AgreePrivatePolicy") });
            Assert.True(Title.Image_Choose.enabled && !policy.activeSelf);
            Tap(At("StartPanel/UserTerms"));
            Tap(At("StartPanel/PrivacyTerms"));
            Assert.Equal(new[] { 1, 1 }, new[] { UserAgent.UserJumpAPI.ServerPageJumps, UserAgent.UserJumpAPI.PrivacyPageJumps });
            policy.SetActive(true);
            Tap(policy.GetComponent<UserPolicyPanel>().close);
            Assert.True(EngineHost.QuitRequested);
            NoErrors();
        }

        // Agreed once, the policy panel does not show on a later start.
        [Fact]
        public void PolicyPanelOnlyOnAFirstStart()
        {
            string file = Path.GetTempFileName();
            Example.Game.Boot(prefsFile: file);
            Assert.True(Shown(At("UserPolicyPanel")));
            Tap(At("UserPolicyPanel/Agree"));
            Example.Game.Boot(prefsFile: file);
            File.Delete(file);
            Assert.False(Shown(At("UserPolicyPanel")));
            NoErrors();
        }

        // Set, then the CD key: a typed key is refused with a tip and the panel closes.
        [Fact]
        public void CdKeyTypedIsRefused()
        {
            Run(2.6f);
            Tap(Title.SetBtn);
            Tap(At("StartPanel/SetPanel/CdKey"));
            EngineHost.Type(At("StartPanel/CdKeyPanel/input"), "ABC123");
            Assert.Equal("兑换失败", UiMgr.Self.tipPanel.tipText.text);
            Assert.True(Shown(UiMgr.Self.tipPanel) && !Shown(Title.CdKeyPanel));
            NoErrors();
        }

        // The title never shows the mail button; shown, its marker is off (no native class, no count) and a tap opens the
        // publisher's mail dialog.
        [Fact]
        public void MailOpensTheDialog()
        {
            Run(2.6f);
            Assert.False(Title.mail.gameObject.activeSelf);
            Title.mail.gameObject.SetActive(true);
            Assert.False(Title.mail.tipObj.activeSelf);
            Tap(Title.mail.mailBtn);
            Assert.Equal(new[] { "show mail", "LAldenia.ShowMailDialog normal" }, EngineHost.Log.GetRange(EngineHost.Log.Count - 2, 2));
            NoErrors();
        }

        // A listed channel answers true; "2160" in the id sets isDianXin and with it saveBuyThLib, as CT does; empty leaves it.
        [Fact]
        public void ChannelAndOperator()
        {
            foreach ((string id, bool listed, bool dianXin) in new[] { ("1234567", false, false), ("1000000", true, false), ("0002160", true, true), ("1002160", false, true) })
            {
                BootWith("GAME_CHANNEL", id);
                Assert.Equal(listed, AldeniaManager.self.JudgeChannel());
                Assert.Equal(new[] { dianXin, dianXin }, new[] { UiMgr.Self.isDianXin, PlayerPrefs.GetInt("saveBuyThLib") == 1 });
                Assert.True(UiMgr.Self.isStringentPrice);  // forced for a listed channel; else copied while still true
            }
            Environment.SetEnvironmentVariable("GAME_CHANNEL", null);
            Assert.False(AldeniaManager.self.JudgeChannel());
            Assert.True(UiMgr.Self.isDianXin);
            BootWith("GAME_CT", "1");
            Assert.True(Data.self.saveBuyThLib && PlayerPrefs.GetInt("saveBuyThLib") == 1);
            NoErrors();
        }
    }
}
