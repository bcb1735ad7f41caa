/*
 * Tests for the restore of missed purchase orders. Each test pushes a JSON object of charge ids as
 * the SDK would. It then runs the game clock past the title's 2.5 s button reveal, when the
 * pending list is granted. Checks read the grants twice: in Data's live fields and in the saved
 * PlayerPrefs keys.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class MissionOrderTests : GameTest
    {
        /// <summary>
        /// Sends the JSON by SendMessage to the scene object found by that name; only the keys act
        /// as charge ids, since values of "a", "b" or 1 give the same grants.
        /// </summary>
        static void Orders(string json) => GameObject.Find("AldeniaManager").SendMessage("MissionOrders", json);

        // Missed orders pushed by the SDK are granted when the title shows its buttons, with a tip, and saved.
        [Fact]
        public void MissedOrdersRestoredAtTheTitle()
        {
            // Charge 10 raises the player whose index is recorded here; with 2, player 2 reaches
            // level 10 below.
            MissionOrderCensor.self.RecordForCharge10 = 2;
            Orders("{\"10\":\"a\",\"29\":\"b\"}");
            // At 2.4 s the title's buttons have not shown, so nothing is granted yet: level 0 and
            // the boot's 20 diamonds.
            Run(2.4f);
            Assert.Equal(new[] { 0, 20 }, new int[] { Data.self._savePlayers[2].level, Data.self.saveDiamond });
            Run(0.2f);
            // After 2.6 s the grants have landed: 20 + 3888 = 3908 diamonds, and the saved keys
            // hold the same values as Data.
            Assert.Equal(new[] { 10, 3908, 10, 3908 }, new int[] { Data.self._savePlayers[2].level, Data.self.saveDiamond, PlayerPrefs.GetInt("Player2Level"), PlayerPrefs.GetInt("Diamond") });
            Assert.True(UiMgr.Self.panelShowTips.gameObject.activeSelf);
            Assert.Equal("恭喜获得3888钻石！", UiMgr.Self.panelShowTips.wordText.text);
            NoErrors();
        }

        // Every charge id the restore knows, in one list.
        [Fact]
        public void EveryChargeIdGrantsItsReward()
        {
            // Builds keys 1 to 30 without 6, 9 and 21, which gives 27 ids in one push.
            Orders("{" + string.Join(",", Enumerable.Range(1, 30).Except(new[] { 6, 9, 21 }).Select(i => $"\"{i}\":1")) + "}");
            Run(2.5f);
            Data d = Data.self;
            // Both sums include the boot values of 1000 coins and 20 diamonds.
            Assert.Equal(1000 + 5000 + 30000 + 10000 + 15000 + 1000 + 2888, (int)d.saveCoin);
            Assert.Equal(20 + 20 + 110 + 240 + 50 + 20 + 20 + 100 + 3888, (int)d.saveDiamond);
            Assert.Equal(new[] { 10, 10, 10, 10 }, d._savePlayers.Select(p => (int)p.level));
            Assert.Equal(new[] { 1, 2, 2, 1, 1 }, d.savePetLevels.Select(l => (int)l));
            Assert.Equal(new[] { 2, 0, 2, 1, 2, 0, 2 }, d.saveSuiPian.Select(n => (int)n));
            Assert.True(d._savePlayers.Take(3).All(p => p.saveWeapons.Skip(1).All(w => w.isHave)) && d._savePlayers[3].saveWeapons[1].isHave);
            Assert.True(d.saveXiangchengBag && d.saveXiaoguoBag && d.savePetBag && d.saveYiMao && d.saveSuperbigBag && d.saveWeaponBag);
            Assert.True(d.saveBuyThLib && d.saveBuyCzLib && d.saveIsVip3 && d._savePlayers[1].isHaveWing && d._savePlayers[2].isHaveWing);
            Assert.Equal((int)d.saveCoin, PlayerPrefs.GetInt("Coin"));
            Assert.Equal("恭喜获得至尊VIP！", UiMgr.Self.panelShowTips.wordText.text);
            NoErrors();
        }

        // An empty push keeps the list; the title processes it once, not again on a later visit.
        [Fact]
        public void OrdersKeptAndProcessedOnce()
        {
            Orders("{\"1\":1}");
            // An empty push leaves the stored list with charge 1 in place.
            Orders("");
            Run(2.5f);
            // 1000 boot coins + 5000 from charge 1 = 6000, granted once.
            Assert.Equal(6000, (int)Data.self.saveCoin);
            Tap(UiMgr.Self.startPanel.StartBtn.GetChild(0));
            Tap(UiMgr.Self.roleSelectPanel.closeBtn);
            // Charge 2 pushed after returning to the title is not granted, so coins stay 6000.
            Orders("{\"2\":1}");
            Run(2.5f);
            Assert.True(UiMgr.Self.startPanel.StartBtn.gameObject.activeInHierarchy);
            Assert.Equal(6000, (int)Data.self.saveCoin);
            NoErrors();
        }

        // A key that is not a number stops the restore there; what came before is granted and saved.
        [Fact]
        public void NonNumericKeyStopsTheRestore()
        {
            // Charge 1 is granted, so 1000 + 5000 = 6000 coins, saved too. Key "x" throws, and
            // charge 3 is never reached, so diamonds stay 20.
            Orders("{\"1\":1,\"x\":1,\"3\":1}");
            Run(2.5f);
            Assert.Equal(new[] { 6000, 20, 6000 }, new int[] { Data.self.saveCoin, Data.self.saveDiamond, PlayerPrefs.GetInt("Coin") });
            // The parse failure is the only error logged, which is why this test does not call
            // NoErrors.
            Assert.Contains("FormatException", Assert.Single(EngineHost.Errors));
        }
    }
}
