/*
 * Opens the strengthen panel from role select, or from the win panel after a chapter, and checks
 * its three upgrade hints and the role, weapon, pet and close buttons. Sp looks the panel up by
 * path on each use, and Hints reads the role, weapon and pet hint objects in that order. Tests
 * change the save while the panel is open and call Run, so its refresh picks the change up before
 * the hints are read.
 */
using Strong;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class StrongTests : GameTest
    {
        static StrongPanel Sp => At("StrongPanel").GetComponent<StrongPanel>();

        /// <summary>
        /// ToRole reaches role select first; ShowStrong alone reopens the panel without leaving it.
        /// </summary>
        static void OpenStrong()
        {
            ToRole();
            ShowStrong();
        }

        static void ShowStrong() => Tap(At("RoleSelectPanel/StrongBtn"));

        static bool[] Hints() => new[] { Sp.roleUP_tip.gameObject.activeSelf, Sp.weaponUP_tip.gameObject.activeSelf, Sp.petUP_tip.gameObject.activeSelf };

        [Fact]
        public void PetButtonOpensThePetScreen()
        {
            D.savePetLevels[3] = 2;
            D.savePetI = 3;
            OpenStrong();
            // The role hint wins here because the role is below its max level, though pet 3 is
            // owned and selected.
            Assert.Equal(new[] { true, false, false }, Hints());
            Tap(Sp.pet);
            Run(0.5f);
            Assert.Contains(EngineHost.Log, l => l.StartsWith("PageLog") && l.Contains("\\u5BA0\\u7269\\u9009\\u62E9"));  // 宠物选择
            Assert.Equal("冰晶兽", UiMgr.Self.petSelectPanel.petProperty.nameText.text);
            EngineHost.Back();
            Assert.True(!UiMgr.Self.petSelectPanel.gameObject.activeSelf && UiMgr.Self.roleSelectPanel.gameObject.activeSelf);
            NoErrors();
        }

        // The role's hint below its max level; at max an owned weapon 1-3 of level 1-4 (slot 0 never); then a pet
        // owned and below its max.
        [Fact]
        public void HintGoesRoleThenWeaponThenPet()
        {
            Data.WeaponProperty[] weapons = D._savePlayers[0].saveWeapons;
            weapons[0].isHave = true;
            weapons[2].isHave = true;
            D.savePetLevels[1] = 3;
            OpenStrong();
            D._savePlayers[0].level = 10;
            // At level 10 the role hint drops; weapon 2, owned and at level 1-4, takes the hint,
            // while the owned weapon 0 never counts.
            Run(0.1f);
            Assert.Equal(new[] { false, true, false }, Hints());
            // Weapon 2 at level 5 leaves no weapon hint, so pet 1 at level 3 gets it.
            weapons[2].weaponLevel = 5;
            Run(0.1f);
            Assert.Equal(new[] { false, false, true }, Hints());
            // Pet 1 at level 15 is at its max, so no hint is left.
            D.savePetLevels[1] = 15;
            Run(0.1f);
            Assert.Equal(new[] { false, false, false }, Hints());
            NoErrors();
        }

        // The role screen at the current player, the weapon screen at his weapon; close and the back key close the panel.
        [Fact]
        public void RoleAndWeaponButtonsOpenTheirScreens()
        {
            D.curPlayerI = 1;
            D._savePlayers[1].weaponI = 2;
            OpenStrong();
            // The role button closes the panel and shows the role of player 1, the current one.
            Tap(Sp.role);
            Assert.False(Sp.gameObject.activeSelf);
            Assert.True(UiMgr.Self.roleSelectPanel.movePlayer.roles[1].activeSelf);
            ShowStrong();
            Tap(Sp.weapon);
            // The weapon screen opens at player 1's weapon 2.
            Assert.True(UiMgr.Self.weaponSelectPanel.moveWeapon.roleWeapons[1].weapons[2].activeSelf);
            Assert.Contains(EngineHost.Log, l => l.StartsWith("PageLog") && l.Contains("\\u6B66\\u5668\\u9009\\u62E9"));  // 武器选择
            EngineHost.Back();
            ShowStrong();
            Tap(Sp.close);
            Assert.False(Sp.gameObject.activeSelf);
            ShowStrong();
            // Back closes only the panel and leaves role select showing.
            EngineHost.Back();
            Assert.True(!Sp.gameObject.activeSelf && UiMgr.Self.roleSelectPanel.gameObject.activeSelf);
            NoErrors();
        }

        // A chapter played, the win panel shown as the game shows it: the pet button loads "Clear" first, then the
        // pet screen with the menu music.
        [Fact]
        public void FromTheWinPanelClearIsLoadedFirst()
        {
            ToChapter();
            // Five seconds of play in Chapter1 before the win panel is shown by hand.
            Run(5);
            Assert.Equal("Chapter1", SceneManager.GetActiveScene().name);
            UiMgr.Self.GameWinPanelTF.gameObject.SetActive(true);
            Tap(At("GameWinPanel/StrongBtn"));
            Tap(Sp.pet);
            // The pet button first brings up the load panel, not the pet screen.
            Assert.True(UiMgr.Self.loadPanel.gameObject.activeSelf && !UiMgr.Self.petSelectPanel.gameObject.activeSelf);
            // Four seconds let "Clear" finish loading, after which the pet screen shows with the
            // game marked over and the menu music set.
            Run(4);
            Assert.Equal("Clear", SceneManager.GetActiveScene().name);
            Assert.False(Sp.gameObject.activeSelf || UiMgr.Self.GameWinPanelTF.gameObject.activeSelf);
            Assert.True(UiMgr.Self.petSelectPanel.gameObject.activeSelf && D.isGameOver);
            Assert.Equal(UiMgr.Self.uiBgAudioClip, D.bgAS.clip);
            NoErrors();
        }
    }
}
