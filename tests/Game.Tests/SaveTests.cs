using System;
using System.IO;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class SaveTests : GameTest
    {
        // Every saved value of o (its obscured fields and arrays, the players' and weapons' records) as text; with fill,
        // each first gets a value of its own (ints n, n + 1, ...; bools true).
        static string Walk(object o, bool fill, ref int n)
        {
            string s = "";
            foreach (FieldInfo f in o.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                object v = f.GetValue(o);
                Array arr = v as Array ?? new[] { v };
                for (int i = 0; i < arr.Length; i++)
                {
                    object x = arr.GetValue(i);
                    if (x is Data.SavePlayer || x is Data.WeaponProperty) s += f.Name + i + "{" + Walk(x, fill, ref n) + "} ";
                    if (!(x is ObscuredInt || x is ObscuredBool || x is ObscuredString)) continue;
                    if (fill)
                    {
                        x = x is ObscuredInt ? (ObscuredInt)n++ : x is ObscuredBool ? (ObscuredBool)true : (object)(ObscuredString)(n++).ToString();
                        if (v is Array) arr.SetValue(x, i);
                        else f.SetValue(o, x);
                    }
                    s += f.Name + i + "=" + x + " ";
                }
            }
            return s;
        }

        // A save kept through a restart gives back every value; beStrongNum is kept under "ShieldNum".
        [Fact]
        public void SaveComesBackAfterARestart()
        {
            string file = Path.GetTempFileName();
            Example.Game.Boot(prefsFile: file);
            Data d = Data.self;
            int n = 2;
            Walk(d, true, ref n);
            d.savePassChapterI = 0;  // 1 or more would end the tutorials on load
            d.saveStrength = 5;  // under the cap, with the stamp now: no strength comes back on load
            d.saveStrengthAddTm = (DateTime.Now.Ticks / 10000000L).ToString();
            string saved = Walk(d, false, ref n);
            d.SetSaveData();
            PlayerPrefs.Save();
            Assert.Equal((int)d.saveBeStrongNum, PlayerPrefs.GetInt("ShieldNum"));
            Example.Game.Boot(prefsFile: file);
            File.Delete(file);
            Assert.Equal(saved, Walk(Data.self, false, ref n));
            NoErrors();
        }

        // Short by one, nothing is taken; SetUse* answer 1 when coins are short (checked first), 2 for the other stock.
        [Fact]
        public void SpendsShortByOneTakeNothing()
        {
            Data d = Data.self;
            d.savePetFood = 3;
            d.saveOrderWingDebs[1] = 4;
            Assert.False(d.SetUseCoin(1001) || d.SetUseDiamond(21));
            Assert.Equal(new[] { 1, 2, 1, 1, 2, 1, 1, 2, 1 }, new[] { d.SetUseStrength(1001, 20), d.SetUseStrength(1000, 21), d.SetUseStrength(1001, 21),
                d.SetUsePetFood(1001, 3), d.SetUsePetFood(1000, 4), d.SetUsePetFood(1001, 4), d.SetUseWingDeb(1001, 4, 1), d.SetUseWingDeb(1000, 5, 1), d.SetUseWingDeb(1001, 5, 1) });
            Assert.Equal(new[] { 1000, 20, 20, 3, 4 }, new int[] { d.saveCoin, d.saveDiamond, d.saveStrength, d.savePetFood, d.saveOrderWingDebs[1] });
            Assert.Equal(new[] { 0, 0, 0 }, new[] { d.SetUseStrength(100, 20), d.SetUsePetFood(200, 3), d.SetUseWingDeb(300, 4, 1) });
            Assert.True(d.SetUseCoin(400) && d.SetUseDiamond(20));
            Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new int[] { d.saveCoin, d.saveDiamond, d.saveStrength, d.savePetFood, d.saveOrderWingDebs[1] });
            NoErrors();
        }

        // A saved stamp 3 x 300 s (and a bit) back gives 3 points and moves on by 900 s; 100 x 300 s back stops at the cap
        // of 20, and there the stamp follows the clock.
        [Fact]
        public void StrengthComesBackUpToTheCap()
        {
            string file = Path.GetTempFileName();
            long now = DateTime.Now.Ticks / 10000000L;
            int Start(long secondsBack)
            {
                PlayerPrefs.SetInt("saveStrength", 5);
                PlayerPrefs.SetString("saveStrengthAddTm", (now - secondsBack).ToString());
                PlayerPrefs.Save();
                Example.Game.Boot(prefsFile: file);
                Run(0.1f);
                return Data.self.saveStrength;
            }
            Example.Game.Boot(prefsFile: file);
            Assert.Equal(8, Start(3 * 300 + 299));
            Assert.Equal((now - 299).ToString(), PlayerPrefs.GetString("saveStrengthAddTm"));
            Assert.Equal(20, Start(100 * 300));
            File.Delete(file);
            Assert.InRange(long.Parse(Data.self.saveStrengthAddTm), now, now + 5);
            NoErrors();
        }

        // VIP2 and VIP3 give one revive together; the Revive pet (pet 4: 1 + 0.1 a level) adds its count, truncated.
        [Fact]
        public void InitDataCountsTheRevives()
        {
            Data d = Data.self;
            int Revives() { d.SetInitData(); return d.curVipReviveNum; }
            int none = Revives();
            d.saveIsVip2 = d.saveIsVip3 = true;
            d.savePetI = 3;
            int vip = Revives();
            d.savePetI = 4;
            d.savePetLevels[4] = 15;
            Assert.Equal(new[] { 0, 1, 3 }, new[] { none, vip, Revives() });
            NoErrors();
        }
    }
}
