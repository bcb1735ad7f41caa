/*
 * Checks chapter objects by moving the player through a live chapter and reading scene state after
 * timed runs: coins, props, one-shot triggers, enemy flashing and weapon effects. InChapter gives
 * each test a chapter that is already running. StartChapter enters the chapter, waits out the
 * start dialogue and empties the effect-sound record. Put moves the player and runs the clock,
 * while Find, Played and Shown read back what happened. Each test in ChapterObjectsTests starts
 * its own chapter and ends with NoErrors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
    // In a chapter started as a user starts it; the player's transform is moved as its movement would.
    public abstract class InChapter : GameTest
    {
        // onSpawn runs on the player's first frame; the start dialogue is waited out.
        protected static Player StartChapter(int petI = -1, System.Action onSpawn = null)
        {
            // The pet index is stored before ToChapter so that the chapter start reads it.
            Data.self.savePetI = petI;
            ToChapter();
            while (Player.self == null) EngineHost.Frame();
            onSpawn?.Invoke();
            Run(8);
            // Clearing here means Played() lists only the clips the test itself provoked after the
            // start.
            Data.self.effectAS.played.Clear();
            return Player.self;
        }

        protected static void Put(float z, float y = 0, float x = 0, float seconds = 0.1f)
        {
            // The position is set directly, so the run that follows is what lets triggers and
            // pickups react to it.
            Player.self.transform.position = new Vector3(x, y, z);
            Run(seconds);
        }

        protected static GameObject Find(string name) => EngineHost.Find(name);
        /// <summary>
        /// Names come back in play order, so an equality check on Played() also checks the order.
        /// </summary>
        protected static string[] Played() => Data.self.effectAS.played.Select(c => c.name).ToArray();
        /// <summary>
        /// FindObjectsOfType skips inactive objects, so this counts only live copies with that
        /// exact name; instantiated copies get the "(Clone)" suffix.
        /// </summary>
        protected static int Shown(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);
    }

    public class ChapterObjectsTests : InChapter
    {
        // Silver +1 and its sound; the enemy's gold coin scatters, homes in, +3; the magnet pulls; coins 10 behind hide.
        [Fact]
        public void CoinsArePickedUpAsTheyComeAndGo()
        {
            StartChapter();
            int coins = Data.self.saveCoin;
            // At z 3 the player touches Coin0.
            Put(3);
            Assert.Equal(coins + 1, (int)Data.self.saveCoin);
            Assert.Equal(new[] { "coin" }, Played());
            Assert.False(Find("Coin0").activeSelf);

            // A single frame at z 14 is enough for the gold coin to exist, so it can be found
            // before it starts moving.
            Put(14, seconds: 1 / 30f);
            Coin gold = Object.FindObjectsOfType<Coin>().Single(c => c._coinEnum == Coin.CoinEnum.GoldCoin);
            // Standing 4 to the side keeps the player off the coin while it is still in its
            // scatter phase, 1 to 3 away from z 16.
            Put(14, x: 4, seconds: 0.4f);
            Assert.True(gold.stayForMove && !gold.IsCanCoinMove);
            Assert.InRange(Mathf.Abs(gold.transform.position.z - 16), 1, 3);
            Run(0.2f);
            Vector3 at = gold.transform.position;
            Run(1 / 30f);
            // One 1/30 s frame moves the coin 25/30 ≈ 0.833, checked to 3 decimals, which is 25
            // units per second.
            Assert.Equal(25 / 30f, Vector3.Distance(at, gold.transform.position), 3);
            Run(0.3f);
            Assert.False(gold.gameObject.activeSelf);
            // The balance is 4 up: 1 from the silver coin and 3 from the gold coin.
            Assert.Equal(coins + 4, (int)Data.self.saveCoin);
            Assert.True(Find("Coin1").activeSelf);

            Put(28, seconds: 0.5f);
            // All three coins end inactive while the balance rises by only 1 (from 4 to 5), so at
            // most one of them was collected.
            Assert.False(Find("Coin1").activeSelf || Find("Coin2").activeSelf || Find("Coin3").activeSelf);
            Assert.Equal(coins + 5, (int)Data.self.saveCoin);
            NoErrors();
        }

        // The bomb kills the enemy (a coin) and the spikes, an effect at each, and keeps the shield; shield; hp +35 %.
        [Fact]
        public void PropsTakeEffectAndAreGone()
        {
            Player p = StartChapter();
            Put(14);
            // A GameObject used as a bool is false once it is null or destroyed, so this also
            // checks that the bomb prop is gone.
            Assert.False(Find("Enemy").activeSelf || Find("Spikes").activeSelf || Find("PropBomb"));
            Assert.Equal(1, Data.self.curKillEnemyNum);
            Assert.Single(Object.FindObjectsOfType<Coin>(), c => c._coinEnum == Coin.CoinEnum.GoldCoin);
            // There is one effect for each of the two things the bomb destroyed.
            Assert.Equal(2, Shown("Effect(Clone)"));
            Put(10);
            Assert.True(p.isShield);
            // Going from 10 to 45 means the hp prop added 35.
            p.curHp = 10;
            Put(24);
            Assert.Equal(45, p.curHp);
            // The expected order is the bomb, then the shield, then the hp prop.
            Assert.Equal(new[] { "prop1", "prop0", "prop3" }, Played());
            Assert.False(Find("PropShield") || Find("PropHp"));
            NoErrors();
        }

        // Change coin turns the enemies in range (16 and 22) into coins; a bomb with nothing in range only sounds.
        [Fact]
        public void ChangeCoinHpCapAndABombWithNothingInRange()
        {
            Player p = StartChapter();
            // The bomb is moved off the path so it does not fire at z 14, and is moved to a spot
            // with nothing in its range.
            Find("PropBomb").transform.position = new Vector3(10, 0, 60);
            Put(20);
            Assert.False(Find("Enemy").activeSelf || Find("ConvertEnemy").activeSelf);
            Assert.Equal(2, Data.self.curKillEnemyNum);
            // Starting 10 short of max, the +35 is capped at maxHp.
            p.curHp = p.maxHp - 10;
            Put(24);
            Assert.Equal(p.maxHp, p.curHp);
            Put(60, x: 10);
            Assert.False(Find("PropBomb"));
            Assert.True(Find("Spikes").activeSelf);
            // No Effect(Clone) means the bomb destroyed nothing, which agrees with the spikes
            // still being active.
            Assert.Equal(0, Shown("Effect(Clone)"));
            Assert.Equal(new[] { "prop2", "prop3", "prop1" }, Played());
            NoErrors();
        }

        // Door and ChangeBody act on the first touch only; FlyModeP takes control; TriggerEffect moves the wall and goes.
        [Fact]
        public void TriggersActOnce()
        {
            Player p = StartChapter();
            Put(32);
            Assert.True(p.isBump && Find("Door"));
            // Stepping aside and back is a second touch on the door; Played still holds a single
            // doorBreak afterwards.
            Put(32, x: 5);
            Put(32);
            Run(0.4f);
            Assert.False(Find("Door"));
            Assert.Equal(new[] { "doorBreak" }, Played());
            Assert.Equal(1, Shown("Effect(Clone)"));
            Run(0.4f);
            Assert.False(p.isBump);

            Assert.True(Find("ChangeBody/Effect").activeSelf);
            Put(36);
            Assert.True(p.isChangeBody);
            // The player leaves ChangeBody for 1.2 s and returns; the object survives that touch
            // for only about 0.2 s more.
            Put(36, x: 5, seconds: 1.2f);
            Put(36);
            Assert.True(Find("ChangeBody"));
            Run(0.2f);
            Assert.False(Find("ChangeBody"));
            Run(3.6f);
            Assert.False(p.isChangeBody);

            // Roll loop is set first so the test can see FlyModeP turn it off.
            p.SetRollLoopState(true);
            Put(40);
            Assert.True(p.IsDisControl && !p.isRollLoop);
            // A 2-unit drag ends the fly lesson's pause so the clock can move again.
            EngineHost.Drag(UiMgr.Self.gamePanel.flyTeach.gameObject, 2);

            Put(44, seconds: 1.1f);
            Assert.Equal(3, Find("Wall").transform.position.y, 3);
            Assert.False(Find("TriggerEffect"));
            NoErrors();
        }

        // Flash count times, then the colour; a flash during one is dropped. Weapon effects clear when put away.
        [Fact]
        public void EnemyFlashesAndWeaponEffectsClear()
        {
            Player p = StartChapter();
            MaterialFlash flash = Find("Enemy").GetComponent<MaterialFlash>();
            Renderer r = flash.myRender[0];
            flash.ChangeColor();
            Color c = r.material.color;
            Assert.Contains(c, new[] { Color.red, Color.blue, Color.green });
            flash.Flash(2);
            string seen = "";
            // After each of the 12 frames, the first letter of the material's name is appended;
            // the 5-flash asked for at the second frame adds no further run of flashing letters.
            for (int i = 0; i < 12; i++, seen += r.material.name[0])
            {
                if (i == 1) flash.Flash(5);
                Run(1 / 30f);
            }
            Assert.Equal("ffefffeeeeee", seen);
            // After the flashes the colour chosen by ChangeColor is back.
            Assert.Equal(c, r.material.color);

            WeaponEffects w = p.GetComponentInChildren<WeaponEffects>();
            w.ShowAllEffects(true);
            w.ShowMaterialEffects(false);
            Assert.False(w.MaterialEffects[0].gameObject.activeSelf);
            Assert.True(w.ParticleEffects[0].gameObject.activeSelf);
            w.gameObject.SetActive(false);
            // activeSelf is the child's own flag, so false here shows the child was switched off
            // when its parent was disabled, not merely hidden by it.
            Assert.False(w.ParticleEffects[0].gameObject.activeSelf);
            NoErrors();
        }
    }
}
