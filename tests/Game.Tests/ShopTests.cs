/*
 * Drives the shop, bundle, gift-chain and death-offer screens with taps and back presses, and
 * checks that nothing is granted until PaymentJoy.MarkPaid marks a charge id paid, while paid
 * charges update the saved coin, diamond and purchase keys. Boot rewrites the sample package list
 * with a test's own double-gift, dead-gift and show-gift orders and boots a fresh game on it. Die
 * replays a death by re-showing the death screen. PaymentJoy.Charges lists the charge ids
 * attempted, in order, paid or not, which is how a test sees that a tap charged without granting.
 */
using System;
using System.IO;
using System.Linq;
using com.dorteza.PaymentSdkV2;
using DoubleGift;
using Mall;
using UnityEngine;
using Xunit;

namespace Tests
{
    // Every charge is unpaid unless the test marks it paid.
    public class ShopTests : GameTest
    {
        /// <summary>
        /// activeSelf is the object's own flag, so a child reads as on even while a parent is
        /// hidden.
        /// </summary>
        static bool On(Component c) => c.gameObject.activeSelf;
        /// <summary>
        /// Keys are read with PlayerPrefs.GetInt in the order given; an absent key reads 0.
        /// </summary>
        static int[] Saved(params string[] keys) => keys.Select(PlayerPrefs.GetInt).ToArray();

        // The sample package list with the test's own gift orders.
        static void Boot(string doubleGift, string deadGift, string gifts = "0_5_0,2_6_0,1_4_0,3_3_0")
        {
            // The name is built from the three orders, so each distinct setup gets its own file,
            // and a repeat of the same setup overwrites it.
            string f = Path.Combine(Path.GetTempPath(), "shop-" + doubleGift + deadGift + gifts + ".json");
            // Replace works on plain text: a pattern missing from the sample leaves the sample's
            // own order in place.
            File.WriteAllText(f, File.ReadAllText(PackageList).Replace("2_3_50_2", doubleGift).Replace("50_10_3", deadGift).Replace("0_5_0,2_6_0,1_4_0,3_3_0", gifts));
            BootWith("GAME_PACKAGE_LIST", f);
        }

        // As the player's death opens it: a max-level role's death screen (a paid revive).
        static void Die()
        {
            // Both flags are set before the screen is shown, so its show logic sees a level-10
            // role and a first death already passed.
            D._savePlayers[0].level = 10;
            D.saveIsFirstDead = D._savePlayers[0].saveWeapons[3].isHave = true;
            // Hiding first makes the next SetActive(true) a real change, so Unity runs the
            // screen's enable logic again even if it was already up.
            Ui.deadTop.gameObject.SetActive(false);
            Ui.deadTop.gameObject.SetActive(true);
            Run(0.1f);
        }

        [Fact]
        public void ShopOpensFromTheTopBarPausesAndBackClosesIt()
        {
            ToRole();
            MallCenter m = Ui.mallCenter;
            Tap(At("RoleSelectPanel/CoinDiamond/Diamond/ImaBtn"));
            // The diamond button opens page 0, the normal goods, with neither arrow shown.
            Assert.True(On(m) && On(m.noamlTF));
            Assert.False(On(m.bigChangeTF) || On(m.leftTF) || On(m.rightTF));
            // A time scale of 0 is the pause while the shop is open; back restores 1.
            Assert.Equal(0, Time.timeScale);
            Assert.Equal("shopPanel", Ui.GetCurPage());
            EngineHost.Back();
            Assert.True(!On(m) && On(Ui.roleSelectPanel));
            Assert.Equal(1, Time.timeScale);
            // After back the UiPos stack is empty and exactly one PanelAction remains.
            Assert.Empty(Ui.UiPos);
            Assert.Single(Ui.PanelAction);
            NoErrors();
        }

        // A "CHANNEL" pay type: two pages; the big charge confirmed; back goes to page 0, then out.
        [Fact]
        public void BigChargePageConfirmsAndAddsTheDiamondsOncePaid()
        {
            // Read at boot, so it is set before Boot; a pay type containing "CHANNEL" gives the
            // shop a second page.
            Environment.SetEnvironmentVariable("GAME_PAYTYPE", "XX_CHANNEL");
            Example.Game.Boot();
            ToRole();
            MallCenter m = Ui.mallCenter;
            SecondSure sure = Ui.secondSurePanel;
            // Passing role select as the caller hides it while the shop is up.
            m.OpenMallPanel(Ui.roleSelectPanel.gameObject);
            Assert.False(On(Ui.roleSelectPanel) || On(m.leftTF));
            // The right arrow moves to page 1: the big charge shows, the left arrow appears and
            // the right one hides.
            Tap(m.right);
            Assert.True(On(m.bigChangeTF) && On(m.leftTF));
            Assert.False(On(m.noamlTF) || On(m.rightTF));
            GameObject big = m.GetComponentInChildren<BigCharge>().bigCharge;
            Tap(big);
            Assert.Equal("是否花费30元购买3888钻石？", sure.tipText.text);
            Tap(sure.sureBtn);
            // Confirming with charge 29 unpaid closes the dialog and leaves the diamonds at 20.
            Assert.False(On(sure));
            Assert.Equal(20, (int)D.saveDiamond);
            PaymentJoy.MarkPaid(29);
            Tap(big);
            Tap(sure.sureBtn);
            // Paid, the confirm adds 3888: 20 + 3888 = 3908 saved under "Diamond".
            Assert.Equal(3908, PlayerPrefs.GetInt("Diamond"));
            // The first back returns from page 1 to page 0; only the second leaves the shop.
            EngineHost.Back();
            Assert.True(On(m) && On(m.noamlTF));
            EngineHost.Back();
            Assert.True(!On(m) && On(Ui.roleSelectPanel));
            int cancels = 0;
            // The amount array is {count, price}; closing the dialog runs the cancel callback once
            // and only once.
            sure.setProperty(secondSureType.Gold, new[] { 5000, 2 }, null, () => cancels++);
            Assert.Equal("是否花费2元购买5000金币？", sure.tipText.text);
            Tap(sure.closeBtn);
            Assert.False(On(sure));
            Assert.Equal(1, cancels);
            NoErrors();
        }

        // A tap charges (not the item pack); paid, the table's amount.
        [Fact]
        public void GoodsChargeAndGrantOnlyWhenPaid()
        {
            ToRole();
            Tap(At("RoleSelectPanel/CoinDiamond/Coin/ImaBtn"));
            Transform goods = Ui.mallCenter.commonGoods.transform;
            // Child 0 charges id 1; child 2, the item pack, charges nothing, so Charges holds only
            // 1.
            Tap(goods.GetChild(0));
            Tap(goods.GetChild(2));
            Assert.Equal(new[] { 1 }, PaymentJoy.Charges);
            Assert.Equal(1000, (int)D.saveCoin);
            PaymentJoy.MarkPaid(1);
            PaymentJoy.MarkPaid(3);
            Tap(goods.GetChild(0));
            Tap(goods.GetChild(3));
            // Paid, child 0 adds 5000 coins (1000 + 5000 = 6000) and child 3, id 3, adds 20
            // diamonds (20 + 20 = 40).
            Assert.Equal(new[] { 6000, 40 }, Saved("Coin", "Diamond"));
            Assert.Contains(EngineHost.Log, l => l.StartsWith("ChargeLog {\"sdkId\":3,"));
            // The smallest pack covering a shortfall, else the largest; a buy-back credits by id.
            CommonGoods g = Ui.mallCenter.commonGoods;
            // The smallest pack covering the need is picked, else the largest: 5000 coins fits
            // pack 1, 5001 needs pack 2, and 30001 is beyond every pack so the largest, 2, is
            // given; diamonds likewise give 3, 4, 5, and 5 for 241.
            Assert.Equal(new[] { 1, 2, 2, 3, 4, 5, 5 }, new[] { g.GetCoinSdkId(5000), g.GetCoinSdkId(5001), g.GetCoinSdkId(30001),
                g.GetDiamondSdkId(20), g.GetDiamondSdkId(21), g.GetDiamondSdkId(240), g.GetDiamondSdkId(241) });
            // Pack 5 reads as {240, 20}.
            Assert.Equal(new[] { 240, 20 }, g.GetPriceOfGoods(5));
            // Buy-backs credit by id without a charge: id 2 adds 30000 coins (6000 to 36000), id 5
            // adds 240 diamonds (40 to 280), and the unknown id 99 adds nothing.
            g.CoinDiamondBuyBack(2);
            g.CoinDiamondBuyBack(5);
            g.CoinDiamondBuyBack(99);
            Assert.Equal(new[] { 36000, 280 }, Saved("Coin", "Diamond"));
            NoErrors();
        }

        // Once bought, a bundle button shows its mark in the shop, hides elsewhere and opens nothing.
        [Fact]
        public void BundlesFromTheShopButtonsAreBoughtOnce()
        {
            ToRole();
            Tap(At("RoleSelectPanel/CoinDiamond/Coin/ImaBtn"));
            XCBtn btn = Ui.mallCenter.GetComponentInChildren<XCBtn>();
            Tap(btn);
            // Unpaid, charge 7 leaves the panel open and player 1 at level 0.
            Tap(Ui.xcPanel.buy);
            Assert.True(On(Ui.xcPanel));
            Assert.Equal(0, (int)D._savePlayers[1].level);
            PaymentJoy.MarkPaid(7);
            Tap(Ui.xcPanel.buy);
            Assert.False(On(Ui.xcPanel));
            Data.SavePlayer p1 = D._savePlayers[1];
            Assert.True(p1.level == 1 && p1.isHaveWing && p1.saveWeapons[1].isHave && D.saveXiangchengBag && PlayerPrefs.GetInt("saveXiangchengBag") == 1);
            // The grant adds 10000 coins (1000 to 11000), pet 1 at level 1 and selected, and one
            // piece of each fragment kind.
            Assert.Equal(new[] { 11000, 1, 1, 1, 1 }, new int[] { D.saveCoin, D.savePetLevels[1], D.savePetI, D.saveSuiPian[(int)Data.Temp_SP.XC], D.saveSuiPian[(int)Data.Temp_SP.CM] });
            // The bought mark shows only after a frame has run.
            Run(0.1f);
            Assert.True(btn.Buied.activeSelf);
            // Bought, a second tap opens nothing and charges nothing: Charges ends as 7, 7 from
            // the unpaid and paid XC taps, then 23.
            Tap(btn);
            Assert.False(On(Ui.xcPanel));
            PaymentJoy.MarkPaid(23);
            Tap(Ui.mallCenter.GetComponentInChildren<WGBtn>());
            Tap(Ui.wgPanel.buy);
            Assert.True(D.saveWeaponBag);
            // WG raises these five weapon slots, across the three players, to level 3.
            Assert.All(new[] { (0, 2), (1, 1), (1, 2), (2, 1), (2, 2) }, w => Assert.Equal(3, (int)D._savePlayers[w.Item1].saveWeapons[w.Item2].weaponLevel));
            Assert.Equal(new[] { 7, 7, 23 }, PaymentJoy.Charges);
            Tap(Ui.mallCenter.close);
            // After closing, role select hides the XC and WG buttons once bought; XG, unbought,
            // still shows.
            Assert.False(At("RoleSelectPanel/XCBtn").activeSelf || At("RoleSelectPanel/WGBtn").activeSelf);
            Assert.True(At("RoleSelectPanel/XGBtn").activeSelf);
            NoErrors();
        }

        // XG bought in a running chapter with no pet out: its pet comes out.
        [Fact]
        public void BundleBoughtInAChapterBringsItsPet()
        {
            ToChapter();
            // Five seconds of play pass with no pet spawned, so the pet that appears comes from
            // the bundle.
            Run(5);
            Assert.Empty(UnityEngine.Object.FindObjectsOfType<Pet>());
            Tap(At("GamePanel/CoinDiamond/Coin/ImaBtn"));
            PaymentJoy.MarkPaid(8);
            Tap(Ui.mallCenter.GetComponentInChildren<XGBtn>());
            Tap(Ui.xgPanel.buy);
            Data.SavePlayer p2 = D._savePlayers[2];
            Assert.True(p2.level == 1 && p2.isHaveWing && p2.saveWeapons[1].isHave && p2.saveWeapons[2].isHave && D.saveXiaoguoBag);
            // The bundle selects pet 2 both for the running chapter and in the save.
            Assert.Equal(new[] { 2, 2, 1 }, new int[] { D.curPetI, D.savePetI, D.savePetLevels[2] });
            Assert.Single(UnityEngine.Object.FindObjectsOfType<Pet>());
            Assert.Equal(new[] { 15900, 70 }, new int[] { D.saveCoin, D.saveDiamond });
            NoErrors();
        }

        // The sample ShowGiftsbox: XC on the title, XG in the shop, WG on the pet screen, VIP at death.
        [Fact]
        public void GiftChainOfEachScreen()
        {
            // With these orders the title shows XC once its 2.5 s delay has passed; closing it
            // shows no other gift panel.
            Boot("2_3_0_2", "0_10_3");
            Run(2.5f);
            Assert.True(On(Ui.xcPanel));
            Tap(Ui.xcPanel.close);
            Assert.False(On(Ui.xcPanel) || On(Ui.xgPanel) || On(Ui.wgPanel));
            Tap(At("StartPanel/StartBtn/Button"));
            Tap(At("RoleSelectPanel/CoinDiamond/Coin/ImaBtn"));
            // XG shows over the shop; back closes XG first and leaves the shop open.
            Assert.True(On(Ui.xgPanel));
            EngineHost.Back();
            Assert.True(!On(Ui.xgPanel) && On(Ui.mallCenter));
            EngineHost.Back();
            Tap(At("RoleSelectPanel/PetBtn"));
            Assert.True(On(Ui.wgPanel));
            Tap(Ui.wgPanel.close);
            Die();
            // The chain's death entry puts the VIP panel over the dead panel.
            Assert.True(On(Ui.deadTop.deadPanel) && On(Ui.vipPanel));
            NoErrors();
        }

        // Closing a chain's gift shows the next unbought one of that screen.
        [Fact]
        public void ClosingAGiftShowsTheNextUnbought()
        {
            Boot("2_3_0_2", "0_10_3", "0_5_0,0_6_0,1_5_0,0_4_0");
            // Set before the title's delay ends, so the title chain skips the gift this flag marks
            // bought.
            D.saveXiaoguoBag = true;
            // 2.6 s passes the title's 2.5 s delay, so XC is already up.
            Run(2.6f);
            Tap(Ui.xcPanel.close);
            Assert.True(On(Ui.wgPanel));
            Tap(Ui.wgPanel.close);
            Assert.False(On(Ui.wgPanel) || On(Ui.xgPanel));
            NoErrors();
        }

        // "one" 1: two free bags, back blocked; "four" 0: shown once.
        [Fact]
        public void DoubleGiftFreeBags()
        {
            Boot("1_3_99_0", "0_10_3");
            Die();
            DoubleGift.DoubleGift dg = Ui.doubleGift;
            // Back is blocked here: free bag 0 stays up and VIP does not show.
            EngineHost.Back();
            Assert.True(dg.freeBag0.activeSelf && !On(Ui.vipPanel));
            Tap(dg.freeBag0.GetComponent<FreeBag0>().get);
            // Free bag 0 adds 100 coins and 2 diamonds; free bag 1 adds 200 and 5 more, giving
            // 1300 and 27.
            Assert.Equal(new[] { 1100, 22 }, Saved("Coin", "Diamond"));
            Assert.True(dg.freeBag1.activeSelf);
            Tap(dg.freeBag1.GetComponent<FreeBag1>().get);
            Assert.Equal(new[] { 1300, 27 }, Saved("Coin", "Diamond"));
            Assert.False(On(dg));
            Assert.True(Ui.isCanBack);
            // The double gift shows only once, so the second death goes straight to VIP.
            Die();
            Assert.True(!On(dg) && On(Ui.vipPanel));
            // "one" 0: the free bag ends the pack, back allowed again.
            Boot("0_3_99_0", "0_10_3");
            Die();
            dg = Ui.doubleGift;
            Tap(dg.freeBag0.GetComponent<FreeBag0>().get);
            // With "one" at 0 the first free bag closes the pack and back works again.
            Assert.True(!On(dg) && Ui.isCanBack);
            NoErrors();
        }

        // "one" 2: then the small bag, which back closes; never again once bought.
        [Fact]
        public void DoubleGiftSmallBag()
        {
            Boot("2_3_99_5", "0_10_3");
            Die();
            DoubleGift.DoubleGift dg = Ui.doubleGift;
            Tap(dg.freeBag0.GetComponent<FreeBag0>().get);
            // Back here closes the small bag without buying it.
            EngineHost.Back();
            Assert.False(On(dg));
            Die();
            // Unbought, the next death shows the pack again; the second free bag brings coins to
            // 1200 and diamonds to 24.
            Tap(dg.freeBag0.GetComponent<FreeBag0>().get);
            GameObject buy = dg.smallBag.GetComponent<SmallBag>().get;
            Tap(buy);
            // Unpaid, charge 27 keeps the small bag open with the coins at 1200.
            Assert.True(dg.smallBag.activeSelf);
            Assert.Equal(1200, (int)D.saveCoin);
            PaymentJoy.MarkPaid(27);
            Tap(buy);
            Assert.False(On(dg));
            // Paid, the small bag adds 2888 coins (1200 to 4088) and 20 diamonds (24 to 44) and
            // saves saveBuyThLib as 1.
            Assert.Equal(new[] { 4088, 44, 1 }, Saved("Coin", "Diamond", "saveBuyThLib"));
            Die();
            Assert.False(On(dg));
            NoErrors();
        }

        // Death-screen bags and the pet bag once chapter 2 is passed; Th and Cz while unbought.
        [Fact]
        public void BagButtons()
        {
            // An empty show-gift list keeps gift panels from covering these screens.
            Boot("2_3_0_2", "0_10_3", "");
            ToRole();
            Transform th = Ui.roleSelectPanel.bagsCtl.ThTF, cz = Ui.roleSelectPanel.bagsCtl.CzTF;
            Assert.True(On(th) && On(cz));
            D.saveBuyThLib = true;
            Tap(At("RoleSelectPanel/PetBtn"));
            GameObject petBag = At("PetSelectPanel/petBagCtl/petBag");
            // With no chapter passed the pet bag stays hidden.
            Assert.False(petBag.activeSelf);
            EngineHost.Back();
            // Role select re-reads saveBuyThLib on return, so Th is gone while Cz, unbought,
            // stays.
            Assert.True(!On(th) && On(cz));
            D.savePassChapterI = 2;
            Tap(At("RoleSelectPanel/PetBtn"));
            Assert.True(petBag.activeSelf);
            Bags bags = Ui.deadTop.deadPanel.GetComponentInChildren<Bags>(true);
            D.savePassChapterI = 1;
            Die();
            Assert.True(On(bags));
            // With chapter 1 passed the death screen's bags show, but neither the sg nor the pet
            // button.
            Assert.False(On(bags.sgbtnTF) || On(bags.petbtnTF));
            D.savePassChapterI = 2;
            D.savePetBag = true;
            Die();
            // With chapter 2 passed the sg button shows; the pet button stays hidden because the
            // pet bag is bought.
            Assert.True(On(bags.sgbtnTF) && !On(bags.petbtnTF));
            NoErrors();
        }

        // A pack button charges its pack: unpaid, nothing; paid, granted and hidden.
        [Fact]
        public void PackButtonGrantsItsPackOncePaid()
        {
            ToRole();
            Transform cz = Ui.roleSelectPanel.bagsCtl.CzTF;
            Tap(cz);
            Run(0.1f);
            // Unpaid, charge 28 leaves Cz shown and the diamonds at 20.
            Assert.True(On(cz) && D.saveDiamond == 20);
            PaymentJoy.MarkPaid(28);
            Tap(cz);
            Run(0.1f);
            Assert.Equal(new[] { 28, 28 }, PaymentJoy.Charges);
            // Paid, Cz adds 100 diamonds (20 to 120), is saved as bought and hides; Th is
            // untouched.
            Assert.Equal(new[] { 120, 1 }, Saved("Diamond", "saveBuyCzLib"));
            Assert.True(!On(cz) && On(Ui.roleSelectPanel.bagsCtl.ThTF));
            NoErrors();
        }

        // Unpaid: the death offer's timer goes on and closes it, nothing granted. Paid: counted, a new day
        // restarting the day total. The billing SDK is set up once.
        [Fact]
        public void PaymentFailsUnpaidAndCountsPaid()
        {
            Boot("2_3_0_2", "99_2_3", "");
            // The second boot logs that the billing SDK already exists, so it is not set up twice.
            Assert.Contains("already created", EngineHost.Log);
            Die();
            DeadGift gift = Ui.deadTop.deadGift;
            Assert.True(On(gift));
            Tap(gift.transform.Find("press"));
            // The second tap adds no charge: Charges stays {17}.
            Tap(gift.transform.Find("press"));
            Assert.Equal(new[] { 17 }, PaymentJoy.Charges);
            // Fifteen seconds let the offer's timer run out and close it with nothing granted.
            Run(15);
            Assert.True(!On(gift) && On(Ui.deadTop.deadPanel) && !D.saveYiMao);
            Ui.deadTop.gameObject.SetActive(false);
            ToRole();
            // Tomorrow's day number, wrapping 365 to 1, always differs from today, so the next
            // payment starts a new day.
            D.saveLastPayDayOfYear = DateTime.Now.DayOfYear % 365 + 1;
            D.saveDayPayRmbNum = D.saveAllPayRmbNum = 50;
            Tap(At("RoleSelectPanel/CoinDiamond/Coin/ImaBtn"));
            PaymentJoy.MarkPaid(2);
            Transform pack = Ui.mallCenter.commonGoods.transform.GetChild(1);
            Tap(pack);
            // Pack 1 (id 2) counts 10: the day total restarts at 0 + 10, the all-time total goes
            // 50 + 10 = 60, and the pay day becomes today.
            Assert.Equal(new[] { 1, 10, 60, DateTime.Now.DayOfYear }, Saved("PayNum", "DayPayRmbNum", "AllPayRmbNum", "LastPayDayOfYear"));
            Tap(pack);
            // The same day, the next payment adds to both totals: 20 and 70.
            Assert.Equal(new[] { 2, 20, 70 }, Saved("PayNum", "DayPayRmbNum", "AllPayRmbNum"));
            NoErrors();
        }
    }
}
