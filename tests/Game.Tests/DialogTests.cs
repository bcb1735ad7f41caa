using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using PaymentJoy = com.dorteza.PaymentSdkV2.PaymentJoy;

namespace Tests
{
    public class DialogTests : GameTest
    {
        // Back closes the panel on top: the offline gift (setting the operator up), then a tip; on the title it quits.
        // While isCanBack is false it does nothing.
        [Fact]
        public void BackKeyRunsTheTopPanelsAction()
        {
            Run(0.1f);
            EngineHost.Back();
            Assert.False(UiMgr.Self.startPanel.onLineBag.gameObject.activeSelf);
            Assert.Equal(1, PaymentJoy.OperatorInits);
            TipPanel tip = UiMgr.Self.tipPanel;
            tip.SetTip("金币不足");
            UiMgr.Self.isCanBack = false;
            EngineHost.Back();
            Assert.True(tip.gameObject.activeSelf);
            UiMgr.Self.isCanBack = true;
            EngineHost.Back();
            Assert.False(tip.gameObject.activeSelf || EngineHost.QuitRequested);
            EngineHost.Back();
            Assert.True(EngineHost.QuitRequested);
            NoErrors();
        }

        // In a chapter no panel has a back action: the key does nothing.
        [Fact]
        public void BackKeyWithNoPanelOpenDoesNothing()
        {
            ToChapter();
            Run(5);
            Assert.Empty(UiMgr.Self.PanelAction);
            EngineHost.Back();
            Assert.True(UiMgr.Self.gamePanel.gameObject.activeSelf && !EngineHost.QuitRequested);
            NoErrors();
        }

        // TipPanel shows its text and closes on sure. TipMessage (no scene holds one; made here as a scene would) runs
        // only the latest caller's actions, and showDownLoadTips swaps sure and diamond.
        [Fact]
        public void TipPanelAndTipMessage()
        {
            TipPanel tip = UiMgr.Self.tipPanel;
            tip.SetTip("兑换失败");
            Assert.Equal("兑换失败", tip.tipText.text);
            Tap(tip.sure);
            Assert.False(tip.gameObject.activeSelf);

            TipMessage tm = Example.Wire.Panel<TipMessage>("TipMessage", UiMgr.Self.transform, false);
            tm.sure = tm.sureBtn.gameObject;
            tm.diamond = tm.buyByDiamondBtn.gameObject;
            List<string> ran = new List<string>();
            Action Say(string s) => () => ran.Add(s);
            tm.showBossSweepBuy(30, "扫荡次数不足", Say("sure1"), Say("diamond1"), Say("no1"));
            Assert.Equal(new[] { "钻石升级(30钻)", "是", "扫荡次数不足" }, new[] { tm.buyByDiamondText.text, tm.SureBtnText.text, tm.messageText.text });
            Tap(tm.diamond);
            tm.showTips("体力不足", "购买", Say("sure2"), Say("no2"));
            Assert.Equal(new[] { "购买", "体力不足" }, new[] { tm.SureBtnText.text, tm.messageText.text });
            Assert.False(tm.diamond.activeSelf);
            Tap(tm.close);
            tm.showDiamondBuy(false, 6, "复活", Say("sure3"), Say("diamond3"), Say("no3"));
            Assert.Equal("6元购买", tm.buyByDiamondText.text);
            tm.showDiamondBuy(true, 10, "复活", Say("sure4"), Say("diamond4"), Say("no4"));
            Assert.Equal(new[] { "10钻石购买", "继续游戏" }, new[] { tm.buyByDiamondText.text, tm.SureBtnText.text });
            Tap(tm.sure);
            tm.showDownLoadTips("有新版本", Say("update"), Say("cancel"), Say("no5"));
            Assert.Equal(new[] { "确定", "取消" }, new[] { tm.buyByDiamondText.text, tm.SureBtnText.text });
            Tap(tm.diamond);
            tm.showDownLoadTips("有新版本", Say("update"), Say("cancel"), Say("no5"));
            Tap(tm.sure);
            Assert.Equal(new[] { "diamond1", "no2", "sure4", "update", "cancel" }, ran);
            NoErrors();
        }
    }
}
