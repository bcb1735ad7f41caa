using System;
using System.Linq;
using com.dorteza.PaymentSdkV2;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PublisherTests : GameTest
    {
        static readonly string[] Keys = { "isCanPopUpnew", "isSecondSurenew", "isPlayerGiftnew", "isRoleShowSgPanalnew", "isShowPetBagnew",
            "isShowWeaponBagnew", "isLevelShowSgPanalnew", "isShowInGamenew", "ShowBtUI", "isShowSmallPriceBag" };
        static AldeniaManager Sdk => AldeniaManager.self;
        static TipPanel Tip => UiMgr.Self.tipPanel;
        static void Push(string method, string value) => GameObject.Find("AldeniaManager").SendMessage(method, value);
        static int[] Wallet() => new int[] { Data.self.saveCoin, Data.self.saveDiamond, PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("Diamond") };
        static string Flags() => string.Concat(new[] { Sdk.IsCanPopUp, Sdk.IsSecondSure, Sdk.IsPlayerGift, Sdk.IsRoleShowSgPanal, Sdk.IsShowPetBag,
            Sdk.IsShowWeaponBag, Sdk.IsLevelShowSgPanal, Sdk.IsShowInGame, Sdk.IsStringentPrice, Sdk.isShowSmallPriceBag }.Select(b => b ? '1' : '0'));
        static string Lists() => string.Join("|", new[] { Sdk.showGifts, Sdk.doubleGift, Sdk.deadGift }
            .Select(l => string.Join(",", l.Select(o => $"{o.one}_{o.two}_{o.three}_{o.four}"))));
        static string Answer(string flags, string gifts) => "{\"param\":{" + string.Concat(Keys.Select((k, i) => $"\"{k}\":\"{flags[i]}\","))
            + $"\"DoubleGiftBox\":\"\",\"DeadGiftBox\":\"\",\"ShowGiftsbox\":\"{gifts}\"}}}}";

        // No list: the SDK answers empty and the defaults stay. The sample: every flag and the three lists.
        [Fact]
        public void PackageListArrivesAtStart()
        {
            Run(0.1f);
            Assert.Equal("0100000010||", Flags() + Lists());
            BootWith("GAME_PACKAGE_LIST", PackageList);
            Assert.Equal("01100001100_5_0_-1,2_6_0_-1,1_4_0_-1,3_3_0_-1|2_3_50_2|50_10_3_-1", Flags() + Lists());
            NoErrors();
        }

        // Each flag follows its key; a one-part entry is skipped; an empty list keeps the old one. A part that is
        // not a number stops the answer: the flags before it are taken, the list kept.
        [Fact]
        public void PackageListRulesAndMalformedEntry()
        {
            BootWith("GAME_PACKAGE_LIST", PackageList);
            Sdk.getPacksListBack(Answer("1001111001", "1_2_3,9,4_5_6_7"));
            Assert.Equal("10011110011_2_3_-1,4_5_6_7|2_3_50_2|50_10_3_-1", Flags() + Lists());
            Assert.Throws<FormatException>(() => Sdk.getPacksListBack(Answer("1111111111", "1_x_3")));
            Assert.Equal("11111111111_2_3_-1,4_5_6_7|2_3_50_2|50_10_3_-1", Flags() + Lists());
            NoErrors();
        }

        // The stand-in refuses the key: tip, panel closed. The SDK's grant: kind "1" as reward codes, "3" as chapters, others dropped.
        [Fact]
        public void CdKeyRefusedOrGranted()
        {
            Run(2.5f);
            GameObject panel = UiMgr.Self.startPanel.CdKeyPanel.gameObject;
            panel.SetActive(true);
            Sdk.getCdKey("ABCD1234");
            Assert.Equal("兑换失败", Tip.tipText.text);
            Assert.True(Tip.gameObject.activeSelf && !panel.activeSelf && !UiMgr.Self.achievePanel.gameObject.activeSelf);
            Tip.gameObject.SetActive(false);
            panel.SetActive(true);
            Sdk.getCdkeyBack(true, "{\"status\":1,\"data\":[\"1_1_30\",\"3_0_5\",\"2_2_999\"]}");
            Assert.Equal(new[] { 1000, 50, 1000, 50, 4, 4 }, Wallet().Append(Data.self.savePassChapterI).Append(PlayerPrefs.GetInt("PassChapterI")));
            Assert.True(UiMgr.Self.achievePanel.achiveItems.Chapter.TF.gameObject.activeInHierarchy && !panel.activeSelf && !Tip.gameObject.activeSelf);
            NoErrors();
        }

        // Items and rewards pushed by the SDK: with status 1 the kind-1 entries are granted and saved, else nothing.
        [Fact]
        public void SdkPushesGrantKindOneEntries()
        {
            Run(2.5f);
            Push("addUserItem", "{\"status\":0,\"data\":[\"1_2_500\"]}");
            Push("giveUserReward", "{\"status\":0,\"data\":[\"1_1_8\"]}");
            Assert.Equal(new[] { 1000, 20 }, Wallet().Take(2));
            Assert.False(UiMgr.Self.achievePanel.gameObject.activeSelf);
            Push("addUserItem", "{\"status\":1,\"data\":[\"1_2_500\",\"2_1_9\"]}");
            Push("giveUserReward", "{\"status\":1,\"data\":[\"1_1_8\"]}");
            Assert.Equal(new[] { 1500, 28, 1500, 28 }, Wallet());
            NoErrors();
        }

        // A discount starts the payment of its charge; only a paid one grants its kind-1 entries.
        [Fact]
        public void DiscountGrantsOnlyWhenPaid()
        {
            Run(2.5f);
            string offer = "{\"chargeId\":3,\"data\":\"1_1_9,2_2_4\"}";
            Push("discount", offer);
            Run(0.1f);
            Assert.Equal(new[] { 3 }, PaymentJoy.Charges);
            Assert.Equal(new[] { 1000, 20 }, Wallet().Take(2));
            PaymentJoy.MarkPaid(3);
            Push("discount", offer);
            Run(0.1f);
            Assert.Equal(new[] { 1000, 29, 1000, 29 }, Wallet());
            NoErrors();
        }

        // The title's activity button: no page opens and the tip says why; the nickname goes through the SDK.
        [Fact]
        public void ActivityButtonAndNickName()
        {
            Run(2.5f);
            Tap(UiMgr.Self.startPanel.activity);
            Assert.Equal("数据异常，请检查你的网络", Tip.tipText.text);
            Environment.SetEnvironmentVariable("GAME_INTERNET", "1");
            Tap(UiMgr.Self.startPanel.activity);
            Assert.Equal("活动暂未开启，敬请期待", Tip.tipText.text);
            Sdk.updateNickName("小明");
            Assert.Equal("小明", Sdk.getNickName());
            NoErrors();
        }
    }
}
