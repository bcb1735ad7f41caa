/*
 * Tests for the pet screen, opened as a user from role select. They cover selection, buying,
 * carrying, upgrading and the ad reward. Helpers write saved pet levels into Data before the
 * screen opens and read results back from PlayerPrefs. Purchases go through PaymentJoy: a charge
 * that is not marked paid is recorded and grants nothing. After MarkPaid the same charge succeeds.
 * Across tests, shown power is 175 + 6 × level, for example 193 at level 3 and 265 at level 15.
 */
using System;
using System.IO;
using System.Linq;
using com.dorteza.PaymentSdkV2;
using PetSelect;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class PetSelectTests : GameTest
    {
        static PetSelectPanel Ps => UiMgr.Self.petSelectPanel;
        /// <summary>
        /// Returns the first PetCtlBtn under the panel; its texts and buttons hold the costs and
        /// actions for the pet shown.
        /// </summary>
        static PetCtlBtn Btn => Ps.GetComponentInChildren<PetCtlBtn>();

        /// <summary>
        /// Reads the saved value; PlayerPrefs gives 0 for a key never saved.
        /// </summary>
        static int P(string key) => PlayerPrefs.GetInt(key);
        /// <summary>
        /// Overwrites only the first levels.Length pets and leaves the rest at their boot values;
        /// level 0 is an unbought pet, as SummonBuysAPet shows.
        /// </summary>
        static void Pets(params int[] levels) { for (int i = 0; i < levels.Length; i++) D.savePetLevels[i] = levels[i]; }

        // Title, start, role select's pet button.
        static void OpenPets()
        {
            ToRole();
            OpenAgain();
        }

        static void OpenAgain()
        {
            Tap(At("RoleSelectPanel/PetBtn"));
            // Each opening runs half a second of play before the panel is read.
            Run(0.5f);
        }

        static void Shows(string name, string level, string power)
        {
            PetProperty p = Ps.petProperty;
            // Compares name, "level/15" text and power as one array, so a mismatch shows all
            // three.
            Assert.Equal(new[] { name, level, power }, new[] { p.nameText.text, p.level.text, p.PowerText.text });
        }

        [Fact]
        public void PetScreenOpensFromRoleSelectAndGoesBack()
        {
            OpenPets();
            GameObject roles = UiMgr.Self.roleSelectPanel.gameObject;
            // UiPos works as a stack of screens: the pet entry is on top here, and Back empties it
            // below.
            Assert.True(!roles.activeSelf && Ps.adObj.activeSelf && UiMgr.Self.UiPos.Last() == LogUiPos.pet);
            Shows("小火龙", "0/15", "175");
            PetProperty p = Ps.petProperty;
            // Skill and life bars show as fractions, 5 of 35 and 20 of 295.
            Assert.Equal(new[] { 5 / 35f, 20 / 295f }, new[] { p.skill.fillAmount, p.Life.fillAmount });
            Assert.Equal(new[] { "被动技能1", "主动技能1" }, new[] { p.PassivityAbility.text, p.InitiativeAbility.text });
            Assert.Equal(new[] { true, false }, p.Ranks.Take(2).Select(r => r.gameObject.activeSelf));
            Assert.True(D.speakAS.clip.name == "pet0" && At("PetSelectPanel/selectPetImg/Head0/Img/Selected").activeSelf);
            // Captures the trigger list before time runs; ToFly fires between 2.3 s and 2.6 s
            // after opening.
            var triggers = Ps.midPetCtl.petAvatar[0].GetComponent<Animator>().triggers;
            Run(2.3f);
            Assert.Empty(triggers);
            Run(0.3f);
            Assert.Equal(new[] { "ToFly" }, triggers);
            EngineHost.Back();
            Assert.True(!Ps.gameObject.activeSelf && roles.activeSelf && UiMgr.Self.UiPos.Count == 0);
            NoErrors();
        }

        // Arrows wrap at both ends; a thumbnail selects its pet; one drag event of 100 px or more switches once.
        [Fact]
        public void ArrowsThumbnailsAndDragsSelectAPet()
        {
            OpenPets();
            MidPetCtl mid = Ps.midPetCtl;
            Tap(mid.left);
            int wrapped = mid.tempSelectNum;
            Tap(mid.right);
            // From pet 0, left wraps to 4 and right wraps back to 0, so the ring has five pets.
            Assert.Equal(new[] { 4, 0 }, new[] { wrapped, mid.tempSelectNum });
            Tap(At("PetSelectPanel/selectPetImg/Head3"));
            Run(0.5f);
            Shows("冰晶兽", "0/15", "175");
            Assert.True(D.speakAS.clip.name == "pet3" && At("PetSelectPanel/selectPetImg/Head3/Img/Selected").activeSelf);
            // A 99 px drag keeps pet 3, and 250 px moves one step to 2, not two steps. Then -100
            // px moves back to 3, so rightward drags lower the index.
            foreach ((int dx, int pet) in new[] { (99, 3), (250, 2), (-100, 3) })
            {
                EngineHost.Drag(mid.gameObject, dx);
                Assert.Equal(pet, mid.tempSelectNum);
            }
            NoErrors();
        }

        // Pet 0 when none is carried (owned: carried now, saved), else the carried one; with IsCanPopUp a random one of 0-3.
        [Fact]
        public void OpeningShowsTheCarriedPetOrARandomOne()
        {
            // Pets 0 to 2 at levels 2, 0 and 3; no carried pet is set.
            Pets(2, 0, 3);
            OpenPets();
            Assert.Equal(new[] { 0, 0 }, new[] { Ps.midPetCtl.tempSelectNum, P("PetI") });
            Tap(Ps.close);
            D.savePetI = 2;
            OpenAgain();
            // Carried pet 2 is at level 3, so power is 175 + 18 = 193.
            Shows("小果", "3/15", "193");

            // Writes a copy of the package list with the popup flag on and points
            // GAME_PACKAGE_LIST at it; Boot reads it, and the base constructor clears the variable
            // for the next test.
            string list = PackageList + ".popup";
            File.WriteAllText(list, File.ReadAllText(PackageList).Replace("\"isCanPopUpnew\": \"0\"", "\"isCanPopUpnew\": \"1\""));
            Environment.SetEnvironmentVariable("GAME_PACKAGE_LIST", list);
            for (int seed = 1; seed <= 3; seed++)
            {
                Example.Game.Boot(seed);
                Pets(0, 0, 0, 0, 1);
                // Carries pet 4, owned at level 1, yet each seed's choice stays within pets 0 to
                // 3.
                D.savePetI = 4;
                OpenPets();
                Assert.InRange(Ps.midPetCtl.tempSelectNum, 0, 3);
            }
            NoErrors();
        }

        [Fact]
        public void GoToFightCarriesTheShownPet()
        {
            Pets(1, 4);
            OpenPets();
            // Moves from pet 0 to pet 1, which is at level 4.
            Tap(Ps.midPetCtl.right);
            Run(0.5f);
            Shows("勇者小龙", "4/15", "199");
            Fight f = Ps.fight;
            Assert.False(f.alreadFight.gameObject.activeSelf);
            Tap(f.GoToFightBtn);
            Assert.Equal(1, P("PetI"));
            // Carrying saves PetI and swaps the fight button for the already-fighting mark.
            Assert.True(f.alreadFight.gameObject.activeSelf && !f.GoToFightBtn.activeSelf);
            Tap(Ps.midPetCtl.right);
            // Pet 2 is not owned, so it shows neither control.
            Assert.False(f.alreadFight.gameObject.activeSelf || f.GoToFightBtn.activeSelf);
            NoErrors();
        }

        // Unpaid nothing; paid: level 1, carried, the success sound, saved.
        [Fact]
        public void SummonBuysAPet()
        {
            OpenPets();
            PetCtlBtn btn = Btn;
            Tap(Ps.midPetCtl.right);
            // With stringent pricing on, both texts show 8.
            Assert.Equal(new[] { "<size=33>8</size>元购买", "价格：8元" }, new[] { btn.BuyCost.text, btn.unlockTips.text });
            Tap(btn.unLock);
            Run(0.2f);
            // The unpaid tap records charge 12 as the only charge, and pet 1 stays at level 0.
            Assert.Equal(new[] { 12, 0 }, new int[] { PaymentJoy.Charges.Single(), D.savePetLevels[1] });
            PaymentJoy.MarkPaid(12);
            Tap(btn.unLock);
            Run(0.5f);
            Assert.Equal(new[] { 1, 1 }, new[] { P("PetLevels1"), P("PetI") });
            Assert.True(Ps.fight.alreadFight.gameObject.activeSelf);
            // The upgrade clip is the last one played on the effect source.
            Assert.Equal(UiMgr.Self.upGradeAudioClip, D.effectAS.played.Last());
            Shows("勇者小龙", "1/15", "181");
            NoErrors();
        }

        // Stringent pricing off (StartPanel copies it before the package list comes, so set here).
        [Fact]
        public void SummonReadsUnlockWithoutStringentPricing()
        {
            Run(2.6f);
            UiMgr.Self.isStringentPrice = false;
            OpenPets();
            // Without stringent pricing, the button shows the unlock label and the price text
            // reads 6.
            Assert.Equal(new[] { "解锁", "价格：6元" }, new[] { Btn.BuyCost.text, Btn.unlockTips.text });
            NoErrors();
        }

        // coinBase + level x 50 coins, 2 x 1.2^(level-1) food.
        [Fact]
        public void UpgradeSpendsCoinsAndFood()
        {
            Pets(4);
            D.savePetFood = 10;
            OpenPets();
            PetCtlBtn btn = Btn;
            // At level 4 the coin cost is 100 + 4 × 50 = 300 and the food cost is 2 × 1.2³ ≈ 3.46,
            // shown as 3.
            Assert.Equal(new[] { "<size=22>300</size>金币", "<size=22>3</size>口粮" }, new[] { btn.CoinCost.text, btn.FeedCost.text });
            Tap(btn.upgrade);
            // Saved results: level 5, 1000 − 300 = 700 coins, 10 − 3 = 7 food.
            Assert.Equal(new[] { 5, 700, 7 }, new[] { P("PetLevels0"), P("Coin"), P("PetFood") });
            Assert.True(UiMgr.Self.upSuccessPanel.gameObject.activeSelf && UiMgr.Self.upSuccessPanel.tipText.text == "升级成功");
            // The coin spend is logged as item 21, card type 2, amount 300.
            Assert.Contains(EngineHost.Log, l => l.StartsWith("ConsumeLog {\"itemID\":21,\"cardType\":2,\"cardNum\":300,"));
            Run(0.5f);
            // At level 5 the costs become 100 + 250 = 350 coins and 2 × 1.2⁴ ≈ 4.15, shown as 4.
            Assert.Equal(new[] { "<size=22>350</size>金币", "<size=22>4</size>口粮" }, new[] { btn.CoinCost.text, btn.FeedCost.text });
            Shows("小火龙", "5/15", "205");
            NoErrors();
        }

        // No food: the upgrade panel. Coins short: SecondSure offers the 5000 pack; unpaid nothing, paid bought then spent.
        [Fact]
        public void UpgradeShortOfFoodOrCoins()
        {
            Pets(2);
            OpenPets();
            PetCtlBtn btn = Btn;
            Tap(btn.upgrade);
            // With no food the upgrade panel opens and nothing is spent.
            Assert.True(Ps.upgradepanel.gameObject.activeSelf);
            Assert.Equal(new[] { 2, 1000 }, new int[] { D.savePetLevels[0], D.saveCoin });
            D.saveCoin = 100;
            D.savePetFood = 5;
            Tap(btn.upgrade);
            SecondSure sure = UiMgr.Self.secondSurePanel;
            Assert.Equal("是否花费2元购买5000金币？", sure.tipText.text);
            Tap(sure.sureBtn);
            Run(0.2f);
            // The unpaid pack changes nothing: level 2, 100 coins, 5 food.
            Assert.Equal(new[] { 2, 100, 5 }, new int[] { D.savePetLevels[0], D.saveCoin, D.savePetFood });
            PaymentJoy.MarkPaid(1);
            Tap(btn.upgrade);
            Tap(sure.sureBtn);
            Run(0.2f);
            // Paid: 100 + 5000 − 200 coins, where 200 is the level-2 cost; food drops by 2 × 1.2 =
            // 2.4, shown as 2.
            Assert.Equal(new[] { 3, 100 + 5000 - 200, 3 }, new[] { P("PetLevels0"), P("Coin"), P("PetFood") });
            // Short again, and another pet shown before the paid charge answers: the shown pet was upgraded, not the paid one.
            D.savePetLevels[1] = 1;
            D.saveCoin = 100;
            Tap(btn.upgrade);
            // Calls the click listener directly, so the switch to pet 1 happens before time runs
            // for the charge answer.
            sure.sureBtn.GetComponent<EventTriggerListener>().OnPointerClick(null);
            Tap(Ps.midPetCtl.right);
            Run(0.2f);
            // Charge 1 is still marked paid, so 5000 arrives again. Pet 0 goes from 3 to 4 at a
            // cost of 250 (100 + 3 × 50); pet 1 stays at 1.
            Assert.Equal(new[] { 4, 1, 100 + 5000 - 250 }, new[] { P("PetLevels0"), P("PetLevels1"), P("Coin") });
            NoErrors();
        }

        // Short, unpaid: the largest diamond pack offered, nothing changed; 888 diamonds: max level, the full-level mark.
        [Fact]
        public void OneKeyUpgradesToTheMaxLevel()
        {
            Pets(3);
            OpenPets();
            PetCtlBtn btn = Btn;
            Tap(btn.oneKey);
            SecondSure sure = UiMgr.Self.secondSurePanel;
            Assert.Equal("是否花费20元购买240钻石？", sure.tipText.text);
            Tap(sure.sureBtn);
            Run(0.2f);
            // The unpaid offer records charge 5 only, and level and diamonds stay unchanged.
            Assert.Equal(new[] { 5, 3, 20 }, new int[] { PaymentJoy.Charges.Single(), D.savePetLevels[0], D.saveDiamond });
            D.saveDiamond = 900;
            Tap(btn.oneKey);
            Run(0.5f);
            // At level 3, one key to 15 costs 888 diamonds: 900 − 888 = 12.
            Assert.Equal(new[] { 15, 12 }, new[] { P("PetLevels0"), P("Diamond") });
            Shows("小火龙", "15/15", "265");
            Assert.True(btn.fullLevelTF.gameObject.activeSelf);
            // At full level only the full-level mark shows.
            Assert.False(btn.upLevelTF.gameObject.activeSelf || btn.OneKeyTF.gameObject.activeSelf || btn.SummonTF.gameObject.activeSelf);
            // Short for pet 1, and pet 2 shown before the paid charge answers: pet 1 is the one raised.
            D.savePetLevels[1] = 3;
            D.saveDiamond = 700;
            Tap(Ps.midPetCtl.right);
            Tap(btn.oneKey);
            PaymentJoy.MarkPaid(5);
            sure.sureBtn.GetComponent<EventTriggerListener>().OnPointerClick(null);
            Tap(Ps.midPetCtl.right);
            Run(0.2f);
            // Pet 1 reaches 15, pet 2 stays at 0, and diamonds end at 700 + 240 − 888 = 52.
            Assert.Equal(new[] { 15, 0, 700 + 240 - 888 }, new[] { P("PetLevels1"), P("PetLevels2"), P("Diamond") });
            NoErrors();
        }

        [Fact]
        public void WatchingTheAdGivesTenDiamonds()
        {
            OpenPets();
            Tap(Ps.adObj);
            // The video is shown with argument -3, and the 10 diamonds land on the boot's 20 for
            // 30 saved.
            Assert.Contains("ADMgr.ShowVideo -3", EngineHost.Log);
            Assert.Equal(30, P("Diamond"));
            NoErrors();
        }
    }
}
