/*
 * Tests the reward popup reached through UiMgr.Self.achievePanel by feeding it
 * underscore-separated codes. A code arrives either as a pushed JSON reward sent to the
 * AldeniaManager object or directly through the Key helper, which hides the panel and then calls
 * ShowKeyAchieve or ShowChapterAchieve. Each test reads the popup back as the names of its active
 * children and the texts on their num fields. It then checks the values left on Data.self and in
 * PlayerPrefs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class AchievePanelTests : GameTest
    {
        static AchievePanel Ach => UiMgr.Self.achievePanel;
        /// <summary>
        /// Casting the transform enumerates only its direct children, and only those whose own
        /// active flag is set are kept, joined in sibling order, for example "Coin,Resurgence".
        /// </summary>
        static string Shown() => string.Join(",", Ach.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name));
        static string Num(AchievePanel.ItemPro p) => p.numTf.GetComponent<Text>().text;
        // One code ("code" or "code_n") on a fresh popup (hiding it resets the icons): the icons shown.
        static string Key(string code, string kind = "1")
        {
            Ach.gameObject.SetActive(false);
            string[] data = (kind + "_" + code + "_0").Split('_');
            if (kind == "1") Ach.ShowKeyAchieve(data); else Ach.ShowChapterAchieve(data);
            // The show call must reactivate the panel that was just hidden, or the icon names read
            // next would come from an inactive popup.
            Assert.True(Ach.gameObject.activeSelf);
            return Shown();
        }

        // A pushed reward shows its icons and texts; the popup hides after waitTime of unscaled time, icons reset.
        [Fact]
        public void RewardPopupShowsThenHides()
        {
            Run(2.5f);
            // Each entry of the data array has the same kind_code_value form that Key builds:
            // "1_2_300" is code 2 with value 300 and "1_8_2" is code 8.
            GameObject.Find("AldeniaManager").SendMessage("giveUserReward", "{\"status\":1,\"data\":[\"1_2_300\",\"1_8_2\"]}");
            Assert.Equal("Coin,Resurgence|300|× 1", Shown() + "|" + Num(Ach.achiveItems.Coin) + "|" + Num(Ach.achiveItems.Resurgence));
            // Time is frozen here, so the popup is still shown at 1.9 s and gone by 2.1 s; its
            // wait runs on unscaled time and ends between those two points.
            Time.timeScale = 0;
            Run(1.9f);
            Assert.True(Ach.gameObject.activeSelf);
            Run(0.2f);
            Assert.False(Ach.gameObject.activeSelf || Ach.achiveItems.Coin.TF.gameObject.activeSelf || Ach.achiveItems.Resurgence.TF.gameObject.activeSelf);
            NoErrors();
        }

        // Every code as its case says: the grant with its clamps, the icons, the texts, the save; an unknown code, and
        // "33" for a role outside 0-3, show the empty popup.
        [Fact]
        public void EachCodeGrantsShowsAndSaves()
        {
            Data d = Data.self;
            // Player 1's level and a temporarily used weapon are set beforehand, so later rows can
            // show that a grant keeps an existing level and clears the temporary flag.
            d._savePlayers[1].level = 4;
            d._savePlayers[0].saveWeapons[1].isTempUse = true;
            // This first strength grant of 10 brings saveStrength to 20 before any row runs, the
            // base for the clamp checked at the end.
            Key("34_10");
            Assert.Equal(20, (int)d.saveStrength);
            // Each row is "code:expected icons"; an empty right side means no icon may show, as
            // for "9_5" and "33_5". "21:Pet0" appears twice, so granting a pet the player already
            // has still shows its icon.
            foreach (string row in new[] { "1_7:Diamond", "2_300:Coin", "6:Player0", "7:Player1", "35:Player2", "8_3:Resurgence",
                "10:Weapon00", "11:Weapon01", "12:Weapon02", "14:Weapon10", "15:Weapon11", "16:Weapon12", "18:Weapon20", "19:Weapon21", "20:Weapon22",
                "21:Pet0", "22:Pet1", "23:Pet2", "24:Pet3", "25:Pet4", "21:Pet0", "26_4:PetFood", "27:Pet0,Pet1,Pet2,Pet3,Pet4",
                "28:Coin,Player0,Weapon10,Pet1", "29:Coin,Diamond,Player1,Weapon20,Weapon21,Pet2", "32:Coin,Diamond,Weapon00", "37:Player0,Player1,Player2",
                "38:Weapon01,Weapon10,Weapon11,Weapon20,Weapon21", "33_2:JueXing", "39:VIP", "34_15:Strength", "34_10:Strength", "40:Chip0", "41:Chip1",
                "42:Chip2", "43:Chip3", "44:Chip4", "45:Chip5", "46:Chip6", "49:Diamond", "53:Weapon30", "9_5:", "33_5:" })
                Assert.Equal(row.Split(':')[1], Key(row.Split(':')[0]));
            // For i from 0 to 2 the codes are 50, 51 and 52, giving Skin0 to Skin2; for i from 3
            // to 5 they are 48 + 2i, which is 54, 56 and 58, giving Wing0 to Wing2.
            for (int i = 0; i < 6; i++) // skins and wings are reset with the rest
                Assert.Equal(i < 3 ? "Skin" + i : "Wing" + (i - 3), Key((i < 3 ? 50 + i : 48 + 2 * i).ToString()));
            var it = Ach.achiveItems;
            // These are the texts left on each icon by the last row that showed it, for example
            // "1000" on Coin.
            Assert.Equal("1000 3888 4 × 1 × 10", string.Join(" ", new[] { it.Coin, it.Diamond, it.PetFood, it.Resurgence, it.Strength }.Select(Num)));
            // saveStrength ends at 40 even though 20 + 15 + 10 would be 45, which shows the
            // strength grant being clamped.
            Assert.Equal(new[] { 27300, 3985, 40, 4, 3, 2 }, new int[] { d.saveCoin, d.saveDiamond, d.saveStrength, d.savePetFood, d.curReviveNum, d.savePetI });
            // The ten values are the four player levels, the five pet levels, then one weapon
            // level: player 1 keeps its level of 4 and player 2 reaches 10.
            Assert.Equal(new[] { 1, 4, 10, 1, 1, 1, 1, 1, 1, 3 }, d._savePlayers.Select(p => (int)p.level).Concat(d.savePetLevels.Select(l => (int)l))
                .Append(d._savePlayers[0].saveWeapons[2].weaponLevel));
            Assert.Equal(new[] { 2, 1, 2, 2, 2, 1, 2 }, d.saveSuiPian.Select(n => (int)n));
            Assert.True(d._savePlayers.Take(3).All(p => p.isBuySkin && p.isHaveWing));
            Assert.True(d._savePlayers.Take(3).All(p => p.saveWeapons.Skip(1).All(w => w.isHave && !w.isTempUse)) && d._savePlayers[3].saveWeapons[3].isHave);
            Assert.True(d.savePetBag && d.saveXiangchengBag && d.saveXiaoguoBag && d.saveYiMao && d.saveSuperbigBag && d.saveWeaponBag && d.saveIsVip3);
            // The VIP grant stores the day before today's day of the year.
            Assert.Equal(DateTime.Now.DayOfYear - 1, (int)d.saveGotVipAwardDay);
            // Reading the same totals back from PlayerPrefs checks that the grants were saved as
            // well as applied.
            Assert.Equal(new[] { 27300, 3985, 40, 10, 1 }, new[] { "Coin", "Diamond", "saveStrength", "Player2Level", "Player2IsHaveWing" }.Select(PlayerPrefs.GetInt));
            NoErrors();
        }

        // Chapters: -1 all, 0 relative, 1 absolute less 2 and never lower; each clamped at 29, with its caption.
        [Fact]
        public void ChapterCodesUnlockUpToTheLast()
        {
            // Kind "3" sends the code to ShowChapterAchieve; the result joins the icons, the
            // chapter caption and the stored chapter index.
            string Chapter(string code) => Key(code, "3") + " " + Num(Ach.achiveItems.Chapter) + " " + Data.self.savePassChapterI;
            Assert.Equal("Chapter 解锁后面关卡 1", Chapter("0_2"));
            Assert.Equal("Chapter 解锁到指定关卡 8", Chapter("1_10"));
            // "1_10" gives 10 - 2 = 8, and "1_3" would give 1, so the index stays at 8 because it
            // never goes lower.
            Assert.Equal("Chapter 解锁到指定关卡 8", Chapter("1_3"));
            Assert.False(Data.self.build.isAllChapterPass);
            Assert.Equal("Chapter 开启全关卡 29", Chapter("-1"));
            Assert.True(Data.self.build.isAllChapterPass);
            // 40 - 2 = 38 is clamped to 29, and a later relative step of 5 also stays at 29.
            Assert.Equal("Chapter 解锁到指定关卡 29", Chapter("1_40"));
            Assert.Equal("Chapter 解锁后面关卡 29", Chapter("0_5"));
            Assert.Equal(29, PlayerPrefs.GetInt("PassChapterI"));
            NoErrors();
        }
    }
}
