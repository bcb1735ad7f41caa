/*
 * Fills the stat panel for the pet chosen in MidPetCtl: name, rank badge, level out of 15,
 * fighting power, two stat bars and the skill texts. It refreshes on enable and whenever
 * backForthMove runs the action registered in OnEnable. Update also refreshes it when the shown
 * pet's level changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PetSelect
{
    public class PetProperty : MonoBehaviour
    {

        [System.Serializable]
        public class SkillDsc
        {
            public string passivity;
            public string initiative;
        }

        /// <summary>
        /// skillDscs, Names and Ranks are indexed by pet number and need an entry per pet.
        /// </summary>
        public SkillDsc[] skillDscs;
        public string[] Names;
        #region 显示信息
        public Text nameText;
        public Text level;
        public Text PowerText;
        #endregion
        public Transform[] Ranks;
        #region 显示信息
        public Image skill;
        public Image Life;
        public Text PassivityAbility;
        public Text InitiativeAbility;
        #endregion
        //表示上次更新数值展示区域内容。为进行判断是否数值进行对比，实现动态刷新数值展示区域
        private int temSelectNum = -1;
        //表示上次更新宠物等级。博爱农进行对比，实现动态刷新数值展示区域
        private int petLevel = -1;
        public BackForthMove backForthMove;

        //进入宠物界面
        void OnEnable()
        {
            backForthMove.SetAction(() => { setRoleProperty(); });
            setRoleProperty();
        }
        /// <summary>
        /// Only level changes of the same pet are caught here; after a change of pet this check
        /// stays false until setRoleProperty runs again through the backForthMove action.
        /// </summary>
        void Update()
        {
            //当选择宠物id一样 且 宠物等级不一样时  再次更新数值
            if (temSelectNum == UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum &&
                petLevel != Data.self.savePetLevels[UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum])
                setRoleProperty();
        }

        /// <summary>
        /// 设置数值展示区域
        /// </summary>
        private void setRoleProperty()
        {
            int playerI = Data.self.curPlayerI;
            temSelectNum = UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum;
            petLevel = Data.self.savePetLevels[UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum];

            int petLe = Data.self.savePetLevels[temSelectNum];
            //显示隶属区域
            ShowRank(temSelectNum);
            //召唤物名称显示区域
            nameText.text = Names[UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum].ToString();
            //召唤物等级显示区域
            level.text = petLe.ToString() + "/15";

            //战斗力显示区域
            int value = UiMgr.Self.uselessData[playerI].FightingPower;
            // The power comes from the current player's entry, not from a per-pet array.
            PowerText.text = value.ToString();

            //山丘魅力区域
            float basemax = Data.self.pets[temSelectNum].buffs[1].numBase + Data.self.pets[temSelectNum].buffs[1].numAddWithLevel * 15
                                + 15;//满级加成+上限二星绿宝片加成
            // Bar fill is the current value over a fixed maximum of level 15 plus 15. With numBase
            // 20 and numAddWithLevel 2 the maximum is 65, so level 5 fills 30/65 ≈ 0.46, or 33/65
            // with the 1.1 bonus when isCurNew is set.
            float skill1 = Data.self.pets[temSelectNum].buffs[1].numBase + Data.self.pets[temSelectNum].buffs[1].numAddWithLevel * petLe;
            if (Data.self.isCurNew)
            {
                skill1 *= 1.1f;
            }
            skill.fillAmount = skill1 / basemax;
            //恩威魅力区域
            float basemaxLife = Data.self.pets[temSelectNum].buffs[0].numBase + Data.self.pets[temSelectNum].buffs[0].numAddWithLevel * 15
                                  + 200;//满级加成+上限四星橙宝片加成
            // The life bar uses the same rule, with 200 added to its maximum.
            float Life1 = Data.self.pets[temSelectNum].buffs[0].numBase + Data.self.pets[temSelectNum].buffs[0].numAddWithLevel * petLe;
            if (Data.self.isCurNew)
            {
                Life1 *= 1.1f;
            }
            Life.fillAmount = Life1 / basemaxLife;
            //展示被动技能
            PassivityAbility.text = skillDscs[temSelectNum].passivity.ToString();
            //主动技能
            InitiativeAbility.text = skillDscs[temSelectNum].initiative.ToString();
        }
        /// <summary>
        /// 展示1、2或3
        /// </summary>
        /// <param name="petI"></param>
        void ShowRank(int petI)
        {
            for (int i = 0; i < Ranks.Length; i++)
            {
                Ranks[i].gameObject.SetActive(false);
            }
            // Only the rank object at the pet's index is shown, so Ranks needs at least as many
            // entries as there are pets.
            Ranks[petI].gameObject.SetActive(true);
        }
    }
}
