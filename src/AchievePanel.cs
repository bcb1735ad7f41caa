/*
 * Shows a popup of granted rewards and applies reward codes to the shared save data.
 * ShowKeyAchieve and ShowChapterAchieve take a split command, change fields on Data.self, call
 * showSendAchieve once for each granted item and then persist with SetSaveData. showSendAchieve
 * only switches icons on and fills their count labels, so several calls in a row build up one
 * combined popup. hideAchieve waits waitTime and then deactivates the object, and OnDisable
 * switches every icon off so the next popup starts from nothing. Every icon reference comes from
 * the AchiveItemTF layout assigned in the Inspector, and any index passed in must fall inside its
 * arrays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class AchievePanel : MonoBehaviour
{
    /// <summary>
    /// One reward icon: TF is the object that is switched on and off. numTf is read only for the
    /// counted kinds, and it must carry a Text component that receives the amount; without one,
    /// GetComponent returns null and setting text throws.
    /// </summary>
    [System.Serializable]
    public class ItemPro
    {
        public Transform TF;
        public Transform numTf;
    }
    /// <summary>
    /// A row of weapon icons. Weapon[playerI].itemPros[id] picks one, and the row index matches the
    /// save player index used in ShowKeyAchieve.
    /// </summary>
    [System.Serializable]
    public class ItemPros
    {
        public ItemPro[] itemPros;
    }

    /// <summary>
    /// Inspector map from each reward kind to its icons. Single entries serve kinds with one icon.
    /// Arrays are indexed by id for Player, Pet and Chips, and by playerI for Skins and Wings.
    /// </summary>
    [System.Serializable]
    public class AchiveItemTF
    {
        public ItemPro Coin;
        public ItemPro Diamond;
        public ItemPro[] Player;
        public ItemPros[] Weapon;
        public ItemPro Strong;
        public ItemPro[] Pet;
        public ItemPro PetFood;
        public ItemPro Resurgence;
        public ItemPro Strength;
        public ItemPro VIP;
        public ItemPro[] Chips;
        public ItemPro JueXing;
        public ItemPro[] Skins;
        public ItemPro[] Wings;
        public ItemPro Chapter;
    }

    /// <summary>
    /// Each entry used below must be assigned in the Inspector, because the show and reset code
    /// dereferences them directly.
    /// </summary>
    public AchiveItemTF achiveItems;
    /// <summary>
    /// Delay before hideTF deactivates the panel. It is compared against Tool.unscaledTime, so it
    /// is counted in the same units as that value.
    /// </summary>
    public float waitTime;
    float intervalTm;

    /// <summary>
    /// Runs each time the panel becomes active, including when showSendAchieve activates it, and
    /// hands UiMgr's upgrade clip to Data.self.
    /// </summary>
    private void OnEnable()
    {
        Data.self.SetPlayEffectAC(UiMgr.Self.upGradeAudioClip);
    }

    /// <summary>
    /// Shortcut for kinds that need no index. It forwards with id 0, which in turn sets playerI to
    /// 0.
    /// </summary>
    public void showSendAchieve(achieveType acType, int achNum)
    {
        showSendAchieve(acType, achNum, 0);
    }
    /// <summary>
    /// Forwards id unchanged and fixes playerI at 0. This form suits Player, Pet and Chip, which
    /// index by id. Skin, Wing and Weapon rows other than 0 need the four-argument form.
    /// </summary>
    public void showSendAchieve(achieveType acType, int achNum, int id)
    {
        showSendAchieve(acType, achNum, 0, id);
    }

    /// <summary>
    /// Switches on the icon for one reward and, for counted kinds, writes achNum into its label;
    /// nothing is switched off here. Example: calling with Coin 500 and then Diamond 20 leaves both
    /// icons visible, labelled 500 and 20, until the panel is disabled. Kinds without a case fall
    /// into default and change nothing.
    /// </summary>
    public void showSendAchieve(achieveType acType, int achNum, int playerI, int id)
    {
        // Activating comes first, so OnEnable runs before any icon changes.
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        switch (acType)
        {
            case achieveType.Coin:
                achiveItems.Coin.TF.gameObject.SetActive(true);
                achiveItems.Coin.numTf.GetComponent<Text>().text = achNum.ToString();

                break;
            case achieveType.Diamond:
                achiveItems.Diamond.TF.gameObject.SetActive(true);
                achiveItems.Diamond.numTf.GetComponent<Text>().text = achNum.ToString();

                break;
            case achieveType.Player:
                // Player icons are indexed by id. ShowKeyAchieve passes the save player index
                // minus one, for example id 0 for _savePlayers[1].
                achiveItems.Player[id].TF.gameObject.SetActive(true);

                break;
            case achieveType.Weapon:
                // Weapon uses both indexes: playerI picks the row and id picks the icon in it. An
                // index outside either array throws IndexOutOfRangeException.
                achiveItems.Weapon[playerI].itemPros[id].TF.gameObject.SetActive(true);

                break;
            case achieveType.Pet:
                achiveItems.Pet[id].TF.gameObject.SetActive(true);
                break;
            case achieveType.PetFood:
                achiveItems.PetFood.TF.gameObject.SetActive(true);
                achiveItems.PetFood.numTf.GetComponent<Text>().text = achNum.ToString();

                break;
            case achieveType.Resurgence:
                achiveItems.Resurgence.TF.gameObject.SetActive(true);
                // Revive and strength labels get a multiplication-sign prefix, so achNum 3 reads
                // as × 3.
                achiveItems.Resurgence.numTf.GetComponent<Text>().text = "× " + achNum.ToString();

                break;
            case achieveType.Strength:
                achiveItems.Strength.TF.gameObject.SetActive(true);
                achiveItems.Strength.numTf.GetComponent<Text>().text = "× " + achNum.ToString();
                break;
            // VIP and JueXing only show an icon; achNum is ignored.
            case achieveType.VIP:
                achiveItems.VIP.TF.gameObject.SetActive(true);
                break;
            case achieveType.Chip:
                achiveItems.Chips[id].TF.gameObject.SetActive(true);
                break;
            case achieveType.JueXing:
                achiveItems.JueXing.TF.gameObject.SetActive(true);
                break;
            case achieveType.Skin:
                // Skin and Wing index by playerI, not id, so callers must use the four-argument
                // overload with the player index as the third argument.
                achiveItems.Skins[playerI].TF.gameObject.SetActive(true);
                break;
            case achieveType.Wing:
                achiveItems.Wings[playerI].TF.gameObject.SetActive(true);
                break;
            case achieveType.Chapter:
                achiveItems.Chapter.TF.gameObject.SetActive(true);
                // The label is picked by id: -1, 0 and 1 each set one fixed text. Any other id
                // leaves the label with whatever text it held before.
                if (id == -1)
                {
                    achiveItems.Chapter.numTf.GetComponent<Text>().text = "开启全关卡";
                }
                if (id == 0)
                {
                    achiveItems.Chapter.numTf.GetComponent<Text>().text = "解锁后面关卡";
                }
                if (id == 1)
				{
                    achiveItems.Chapter.numTf.GetComponent<Text>().text = "解锁到指定关卡";
                }
                break;
            default:

                break;
        }
    }
    /// <summary>
    /// Returns at once, and the coroutine hides the panel after waitTime. Unity stops a
    /// MonoBehaviour's coroutines when its object is deactivated, so hiding the panel by other
    /// means cancels the pending wait.
    /// </summary>
    public void hideAchieve()
    {
        StartCoroutine(hideTF());
    }

    IEnumerator hideTF()
    {
        // Takes the deadline once and then polls every frame. With waitTime 0 or less the loop
        // never runs, and the object is deactivated within the StartCoroutine call.
        float tempTime = Tool.unscaledTime + waitTime;
        while (Tool.unscaledTime < tempTime)
        {
            yield return null;
        }
        // Deactivating fires OnDisable, which clears the icons.
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Resets every icon so the next showing starts empty.
    /// </summary>
    private void OnDisable()
    {
        // Only the icon roots are switched off. Number labels keep their last text until the next
        // counted show overwrites them.
        achiveItems.Coin.TF.gameObject.SetActive(false);
        achiveItems.Diamond.TF.gameObject.SetActive(false);

        for (int i = 0; i < achiveItems.Player.Length; i++)
        {
            achiveItems.Player[i].TF.gameObject.SetActive(false);
        }
        // The nested loop clears every weapon icon in every row.
        for (int i = 0; i < achiveItems.Weapon.Length; i++)
        {
            for (int j = 0; j < achiveItems.Weapon[i].itemPros.Length; j++)
            {
                achiveItems.Weapon[i].itemPros[j].TF.gameObject.SetActive(false);
            }
        }
        achiveItems.Strong.TF.gameObject.SetActive(false);

        for (int i = 0; i < achiveItems.Pet.Length; i++)
        {
            achiveItems.Pet[i].TF.gameObject.SetActive(false);
        }

        achiveItems.PetFood.TF.gameObject.SetActive(false);
        achiveItems.Resurgence.TF.gameObject.SetActive(false);
        achiveItems.Strength.TF.gameObject.SetActive(false);
        achiveItems.VIP.TF.gameObject.SetActive(false);
        achiveItems.JueXing.TF.gameObject.SetActive(false);
        achiveItems.Chapter.TF.gameObject.SetActive(false);

        for (int i = 0; i < achiveItems.Chips.Length; i++)
        {
            achiveItems.Chips[i].TF.gameObject.SetActive(false);
        }
        for (int i = 0; i < achiveItems.Skins.Length; i++)
        {
            achiveItems.Skins[i].TF.gameObject.SetActive(false);
        }
        for (int i = 0; i < achiveItems.Wings.Length; i++)
        {
            achiveItems.Wings[i].TF.gameObject.SetActive(false);
        }
    }


    static Dictionary<string, int> eu;
    /// <summary>
    /// Applies one reward code. data[1] selects the reward, and codes that carry an amount or index
    /// read it from data[2] with int.Parse, which throws FormatException on non-numeric text and so
    /// skips SetSaveData. Each case changes Data.self first and shows the icon afterwards. Unlock
    /// codes only raise levels or set flags, so repeating one changes nothing. Currency codes add
    /// their amount on every call.
    /// </summary>
    public void ShowKeyAchieve(string[] data)
    {
        switch (data[1])
        {
            case "1":
                // Amount codes parse data[2] twice, once to add and once for the label. For
                // example, "300" adds 300 and shows 300.
                Data.self.saveDiamond += int.Parse(data[2]);
                showSendAchieve(achieveType.Diamond, int.Parse(data[2]));
                break;
            case "2":
                Data.self.saveCoin += int.Parse(data[2]);
                showSendAchieve(achieveType.Coin, int.Parse(data[2]));
                break;
            case "6":
                // Unlocks a character by lifting a level of 0 or below to 1 and keeping any higher
                // level. The icon index is one less than the save index.
                if(Data.self._savePlayers[1].level <= 0)
                {
                    Data.self._savePlayers[1].level = 1;
                }
                showSendAchieve(achieveType.Player, 1, 0);
                break;
            case "7":
                if (Data.self._savePlayers[2].level <= 0)
                {
                    Data.self._savePlayers[2].level = 1;
                }
                showSendAchieve(achieveType.Player, 1, 1);
                break;
            case "8":
                Data.self.curReviveNum += int.Parse(data[2]);
                showSendAchieve(achieveType.Resurgence, 1);
                break;
            case "10":
                // Weapon codes mark saveWeapons[n] as owned and clear isTempUse. Slot n, for n
                // from 1 to 3, shows as icon n-1 in that player's row.
                Data.self._savePlayers[0].saveWeapons[1].isHave = true;
                Data.self._savePlayers[0].saveWeapons[1].isTempUse = false;
                showSendAchieve(achieveType.Weapon, 1, 0, 0);
                break;
            case "11":
                Data.self._savePlayers[0].saveWeapons[2].isHave = true;
                Data.self._savePlayers[0].saveWeapons[2].isTempUse = false;
                showSendAchieve(achieveType.Weapon, 1, 0, 1);
                break;
            case "12":
                Data.self._savePlayers[0].saveWeapons[3].isHave = true;
                Data.self._savePlayers[0].saveWeapons[3].isTempUse = false;
                showSendAchieve(achieveType.Weapon, 1, 0, 2);
                break;
            case "14":
                Data.self._savePlayers[1].saveWeapons[1].isHave = true;
                Data.self._savePlayers[1].saveWeapons[1].isTempUse = false;
                showSendAchieve(achieveType.Weapon, 1, 1, 0);
                break;
            case "15":
                Data.self._savePlayers[1].saveWeapons[2].isHave = true;
                Data.self._savePlayers[1].saveWeapons[2].isTempUse = false;
                showSendAchieve(achieveType.Weapon, 1, 1, 1);
                break;
            case "16":
                Data.self._savePlayers[1].saveWeapons[3].isHave = true;
                Data.self._savePlayers[1].saveWeapons[3].isTempUse = false;
                showSendAchieve(achieveType.Weapon, 1, 1, 2);
                break;
            case "18":
                Data.self._savePlayers[2].saveWeapons[1].isHave = true;
                Data.self._savePlayers[2].saveWeapons[1].isTempUse = false;
                showSendAchieve(achieveType.Weapon, 1, 2, 0);
                break;
            case "19":
                Data.self._savePlayers[2].saveWeapons[2].isHave = true;
                Data.self._savePlayers[2].saveWeapons[2].isTempUse = false;
                showSendAchieve(achieveType.Weapon, 1, 2, 1);
                break;
            case "20":
                Data.self._savePlayers[2].saveWeapons[3].isHave = true;
                Data.self._savePlayers[2].saveWeapons[3].isTempUse = false;
                showSendAchieve(achieveType.Weapon, 1, 2, 2);
                break;
            case "21":
                // A pet level below 1 is incremented once, so a missing pet at level 0 becomes 1
                // and an owned pet keeps its level.
                if (Data.self.savePetLevels[0] < 1)
                {
                    Data.self.savePetLevels[0]++;
                }
                showSendAchieve(achieveType.Pet, 1, 0);
                break;
            case "22":
                if (Data.self.savePetLevels[1] < 1)
                {
                    Data.self.savePetLevels[1]++;
                }
                showSendAchieve(achieveType.Pet, 1, 1);
                break;
            case "23":
                if (Data.self.savePetLevels[2] < 1)
                {
                    Data.self.savePetLevels[2]++;
                }
                showSendAchieve(achieveType.Pet, 1, 2);
                break;
            case "24":
                if (Data.self.savePetLevels[3] < 1)
                {
                    Data.self.savePetLevels[3]++;
                }
                showSendAchieve(achieveType.Pet, 1, 3);
                break;
            case "25":
                if (Data.self.savePetLevels[4] < 1)
                {
                    Data.self.savePetLevels[4]++;
                }
                showSendAchieve(achieveType.Pet, 1, 4);
                break;
            case "26":
                Data.self.savePetFood += int.Parse(data[2]);
                showSendAchieve(achieveType.PetFood, int.Parse(data[2]));
                break;
            case "27":
                // Grants every pet and shows one icon per index. Pet must therefore hold at least
                // as many entries as savePetLevels, or the show throws after earlier pets were
                // already changed.
                for (int i = 0; i < Data.self.savePetLevels.Length; i++)
                {
                    if (Data.self.savePetLevels[i] < 1)
                    {
                        Data.self.savePetLevels[i]++;
                    }
                    showSendAchieve(achieveType.Pet, 1, i);
                }
                Data.self.savePetBag = true;
                break;
            case "28":
                // Bundle: character 1 with its skin flag, weapon slot 1, 10000 coins and pet 1,
                // which also becomes savePetI. All four icons end up in one popup because each
                // show only adds.
                if (Data.self._savePlayers[1].level <= 0)
                {
                    Data.self._savePlayers[1].level = 1;
                }
                Data.self._savePlayers[1].isBuySkin = true;
                showSendAchieve(achieveType.Player, 1, 0);
                Data.self._savePlayers[1].saveWeapons[1].isHave = true;
                Data.self._savePlayers[1].saveWeapons[1].isTempUse = false;
                showSendAchieve(achieveType.Weapon, 1, 1, 0);
                Data.self.saveCoin += 10000;
                showSendAchieve(achieveType.Coin, 10000);
                if (Data.self.savePetLevels[1] < 1)
                {
                    Data.self.savePetLevels[1] = 1;
                }
                showSendAchieve(achieveType.Pet, 1, 1);
                Data.self.savePetI = 1;
                Data.self.saveXiangchengBag = true;
                break;
            case "29":
                // Same pattern for character 2, with two weapon slots, 15000 coins, 50 diamonds
                // and pet 2.
                if (Data.self._savePlayers[2].level <= 0)
                {
                    Data.self._savePlayers[2].level = 1;
                }
                Data.self._savePlayers[2].isBuySkin = true;
                showSendAchieve(achieveType.Player, 1, 1);
                Data.self._savePlayers[2].saveWeapons[1].isHave = true;
                Data.self._savePlayers[2].saveWeapons[1].isTempUse = false;
                Data.self._savePlayers[2].saveWeapons[2].isHave = true;
                Data.self._savePlayers[2].saveWeapons[2].isTempUse = false;
                showSendAchieve(achieveType.Weapon, 1, 2, 0);
                showSendAchieve(achieveType.Weapon, 1, 2, 1);
                Data.self.saveCoin += 15000;
                showSendAchieve(achieveType.Coin, 15000);
                Data.self.saveDiamond += 50;
                showSendAchieve(achieveType.Diamond, 50);
                if (Data.self.savePetLevels[2] < 1)
                {
                    Data.self.savePetLevels[2] = 1;
                }
                showSendAchieve(achieveType.Pet, 1, 2);
                Data.self.savePetI = 2;
                Data.self.saveXiaoguoBag = true;
                break;
            case "32":
                Data.self._savePlayers[0].saveWeapons[1].isHave = true;
                Data.self._savePlayers[0].saveWeapons[1].isTempUse = false;
                showSendAchieve(achieveType.Weapon, 1, 0, 0);
                Data.self.saveCoin += 1000;
                showSendAchieve(achieveType.Coin, 1000);
                Data.self.saveDiamond += 20;
                showSendAchieve(achieveType.Diamond, 20);
                Data.self.saveYiMao = true;
                break;
            case "33":
                // Only ids 0 to 3 are accepted. The level is set to that character's RoleMaxlevel
                // from UiMgr's property table, replacing any current level. Other ids just open
                // the panel with no new icon.
                int id =int.Parse(data[2]);
                if (id >= 0 && id <= 3)
                {
                    Data.self._savePlayers[id].level = UiMgr.Self.PlayerProperty[id].RoleMaxlevel;
                    showSendAchieve(achieveType.JueXing, 1);
                }
                else
                {
                    gameObject.SetActive(true);
                }
                break;
            case "34":
                Data.self.saveStrength += int.Parse(data[2]);
                // Strength is capped after adding: 40 with saveIsVip3, otherwise 20. Example: 15
                // plus 10 without VIP gives 25, stored as 20, while the label still shows × 10. A
                // value already above the cap is also brought down to it.
                int max =Data.self.saveIsVip3 ? 40 : 20;
                Data.self.saveStrength = Data.self.saveStrength < max ? (int)Data.self.saveStrength : max;
                showSendAchieve(achieveType.Strength, int.Parse(data[2]));
                break;
            case "35":
                if (Data.self._savePlayers[3].level <= 0)
                {
                    Data.self._savePlayers[3].level = 1;
                }
                showSendAchieve(achieveType.Player, 1, 2);
                break;
            case "37":
                // Unlocks characters 1 to 3, gives character 3 weapon slot 1 and adds four chips
                // through addSP. It shows only the three character icons, not the chips.
                if (Data.self._savePlayers[1].level <= 0)
                {
                    Data.self._savePlayers[1].level = 1;
                }
                if (Data.self._savePlayers[2].level <= 0)
                {
                    Data.self._savePlayers[2].level = 1;
                }
                if (Data.self._savePlayers[3].level <= 0)
                {
                    Data.self._savePlayers[3].level = 1;
                }
                Data.self._savePlayers[3].saveWeapons[1].isHave = true;
                Data.self.saveSuperbigBag = true;
                Data.self.addSP(Data.Temp_SP.XC);
                Data.self.addSP(Data.Temp_SP.CM);
                Data.self.addSP(Data.Temp_SP.XG);
                Data.self.addSP(Data.Temp_SP.PT);
                showSendAchieve(achieveType.Player, 1, 0);
                showSendAchieve(achieveType.Player, 1, 1);
                showSendAchieve(achieveType.Player, 1, 2);
                break;
            case "38":
                // Each weapon is marked owned and taken off temporary use. It is raised to level 3
                // with stage index 1 only when its level is below 3; a higher level keeps its
                // stage.
                Data.self._savePlayers[0].saveWeapons[2].isHave = true;
                if (Data.self._savePlayers[0].saveWeapons[2].isTempUse)
                {
                    Data.self._savePlayers[0].saveWeapons[2].isTempUse = false;
                }
                if (Data.self._savePlayers[0].saveWeapons[2].weaponLevel < 3)
                {
                    Data.self._savePlayers[0].saveWeapons[2].weaponLevel = 3;
                    Data.self._savePlayers[0].saveWeapons[2].weaponStageI = 1;
                }
                Data.self._savePlayers[1].saveWeapons[1].isHave = true;
                if (Data.self._savePlayers[1].saveWeapons[1].isTempUse)
                {
                    Data.self._savePlayers[1].saveWeapons[1].isTempUse = false;
                }
                if (Data.self._savePlayers[1].saveWeapons[1].weaponLevel < 3)
                {
                    Data.self._savePlayers[1].saveWeapons[1].weaponLevel = 3;
                    Data.self._savePlayers[1].saveWeapons[1].weaponStageI = 1;
                }
                Data.self._savePlayers[1].saveWeapons[2].isHave = true;
                if (Data.self._savePlayers[1].saveWeapons[2].isTempUse)
                {
                    Data.self._savePlayers[1].saveWeapons[2].isTempUse = false;
                }
                if (Data.self._savePlayers[1].saveWeapons[2].weaponLevel < 3)
                {
                    Data.self._savePlayers[1].saveWeapons[2].weaponLevel = 3;
                    Data.self._savePlayers[1].saveWeapons[2].weaponStageI = 1;
                }
                Data.self._savePlayers[2].saveWeapons[1].isHave = true;
                if (Data.self._savePlayers[2].saveWeapons[1].isTempUse)
                {
                    Data.self._savePlayers[2].saveWeapons[1].isTempUse = false;
                }
                if (Data.self._savePlayers[2].saveWeapons[1].weaponLevel < 3)
                {
                    Data.self._savePlayers[2].saveWeapons[1].weaponLevel = 3;
                    Data.self._savePlayers[2].saveWeapons[1].weaponStageI = 1;
                }
                Data.self._savePlayers[2].saveWeapons[2].isHave = true;
                if (Data.self._savePlayers[2].saveWeapons[2].isTempUse)
                {
                    Data.self._savePlayers[2].saveWeapons[2].isTempUse = false;
                }
                if (Data.self._savePlayers[2].saveWeapons[2].weaponLevel < 3)
                {
                    Data.self._savePlayers[2].saveWeapons[2].weaponLevel = 3;
                    Data.self._savePlayers[2].saveWeapons[2].weaponStageI = 1;
                }
                Data.self.saveWeaponBag = true;

                showSendAchieve(achieveType.Weapon, 1, 0, 1);
                showSendAchieve(achieveType.Weapon, 1, 1, 0);
                showSendAchieve(achieveType.Weapon, 1, 1, 1);
                showSendAchieve(achieveType.Weapon, 1, 2, 0);
                showSendAchieve(achieveType.Weapon, 1, 2, 1);

                break;
            case "39":
                Data.self.saveIsVip3 = true;
                // Stores the previous day-of-year number: 45 on day 46, and 0 on the first day of
                // the year.
                Data.self.saveGotVipAwardDay = System.DateTime.Now.DayOfYear - 1;
                showSendAchieve(achieveType.VIP, 1);
                break;
            case "40":
                // Chip codes 40 to 46 each add one Temp_SP value and show Chips[0] to Chips[6] in
                // that order; achNum 0 is unused for chips.
                Data.self.addSP(Data.Temp_SP.BL);
                showSendAchieve(achieveType.Chip, 0, 0);
                break;
            case "41":
                Data.self.addSP(Data.Temp_SP.XC);
                showSendAchieve(achieveType.Chip, 0, 1);
                break;
            case "42":
                Data.self.addSP(Data.Temp_SP.XG);
                showSendAchieve(achieveType.Chip, 0, 2);
                break;
            case "43":
                Data.self.addSP(Data.Temp_SP.MT);
                showSendAchieve(achieveType.Chip, 0, 3);
                break;
            case "44":
                Data.self.addSP(Data.Temp_SP.CM);
                showSendAchieve(achieveType.Chip, 0, 4);
                break;
            case "45":
                Data.self.addSP(Data.Temp_SP.PT);
                showSendAchieve(achieveType.Chip, 0, 5);
                break;
            case "46":
                Data.self.addSP(Data.Temp_SP.JJ);
                showSendAchieve(achieveType.Chip, 0, 6);
                break;
            case "49":
                Data.self.saveDiamond += 3888;
                showSendAchieve(achieveType.Diamond, 3888);
                break;
            case "50":
                Data.self._savePlayers[0].isBuySkin = true;
                // Skin and wing codes pass the character index as playerI, because those icons are
                // indexed by playerI.
                showSendAchieve(achieveType.Skin, 1, 0, 0);
                break;
            case "51":
                Data.self._savePlayers[1].isBuySkin = true;
                showSendAchieve(achieveType.Skin, 1, 1, 0);
                break;
            case "52":
                Data.self._savePlayers[2].isBuySkin = true;
                showSendAchieve(achieveType.Skin, 1, 2, 0);
                break;
            case "53":
                Data.self._savePlayers[3].saveWeapons[3].isHave = true;
                if (Data.self._savePlayers[3].saveWeapons[3].isTempUse)
                {
                    Data.self._savePlayers[3].saveWeapons[3].isTempUse = false;
                }
                // Character 3's weapon slot 3 shows as row 3, icon 0.
                showSendAchieve(achieveType.Weapon, 1, 3, 0);
                break;
            case "54":
                Data.self._savePlayers[0].isHaveWing = true;
                showSendAchieve(achieveType.Wing, 1, 0, 0);
                break;
            case "56":
                Data.self._savePlayers[1].isHaveWing = true;
                showSendAchieve(achieveType.Wing, 1, 1, 0);
                break;
            case "58":
                Data.self._savePlayers[2].isHaveWing = true;
                showSendAchieve(achieveType.Wing, 1, 2, 0);
                break;
            default:
                // Unknown codes only make sure the panel is visible; any icons already on stay on.
                gameObject.SetActive(true);
                break;
        }
        // Runs after every code, including unknown ones.
        Data.self.SetSaveData();
    }


    /// <summary>
    ///获得章节开启全关卡奖励
    /// </summary>
    /// <param name="data"></param>
    public void ShowChapterAchieve(string[] data)
    {
        // data[1] picks the mode and data[2] gives the value. Every mode that writes
        // savePassChapterI keeps it at 29 or below.
        switch (data[1])
        {
            case "-1":
                // Marks all chapters passed on Data.self.build and jumps the index to 29. Id -1
                // selects the matching label.
                Data.self.build.isAllChapterPass = true;
                Data.self.savePassChapterI = 29;  
                showSendAchieve(achieveType.Chapter, 0, 0, -1);
                break;
            case "0":
                // Advances by data[2] chapters and caps the result at 29. Example: 27 plus 5 gives
                // 32, which is stored as 29.
                int num = Data.self.savePassChapterI;
                num += int.Parse(data[2]);
                if (num > 29)
                {
                    num = 29;
                }

                Data.self.savePassChapterI = num;
                // The three-argument overload passes id 0, which selects the second label.
                showSendAchieve(achieveType.Chapter, 0, 0);
                break;
            case "1":
                int unlockChapterI = int.Parse(data[2]);   // 传来的解锁是从0开始-1关
                // Subtracts 2 and then never moves backwards: a target below the saved index keeps
                // the saved index, and anything above 29 becomes 29. Example: data[2] 10 with 5
                // saved gives 8; with 12 saved the index stays 12.
                unlockChapterI -= 2;
                if (unlockChapterI < Data.self.savePassChapterI)
                {
                    unlockChapterI = Data.self.savePassChapterI;
                }
                if(unlockChapterI > 29)
                {
                    unlockChapterI = 29;
                }
                Data.self.savePassChapterI = unlockChapterI;
                showSendAchieve(achieveType.Chapter, 0, 0, 1);
                break;
            default:
                // Unknown modes only show the panel, and the save still runs.
                gameObject.SetActive(true);
                break;
        }
        Data.self.SetSaveData();
    }
}
