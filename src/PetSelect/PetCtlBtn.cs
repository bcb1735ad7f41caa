/*
 * Drives the summon, upgrade, full-level and one-key buttons under the pet carousel, and carries
 * out those purchases for the pet MidPetCtl shows. Update polls the selected index and that pet's
 * level and calls showBtn on any change. showBtn and every click handler first call GetValue,
 * which caches the index, level and cost row that the spend methods then read. Upgrades spend
 * coins and food through Data.SetUsePetFood, one-key spends a fixed diamond sum, and summoning is
 * a paid purchase. When funds run short, a purchase starts, optionally behind the second-confirm
 * panel, and its callback retries the same spend.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PetSelect
{
    public class PetCtlBtn : MonoBehaviour
    {
        public Transform SummonTF;//显示召唤物
        public Transform upLevelTF;//显示升级
        public Transform fullLevelTF;//显示满级
        public Transform OneKeyTF;//向上一键升级

        public bool isChannelBtn;
        #region 显示信息
        public Text CoinCost;
        public Text FeedCost;
        public Text BuyCost;
        #endregion
        //当前召唤物的信息
        private upPetNeedCost cost;
        #region 显示信息
        public Text unlockTips;
        public Text onekeyTips;
        public GameObject[] goHide;
        #endregion

        //升级所需金币和食物数量
        private int upCostCoin;
        private int upCostPetFood;
        private int upGradeDiomandCost;

        //一键升级固定钻石消耗
        private const int OneKeyCost = 888;
        //上次显示中间宠物界面为哪个宠物
        private int tempSelectNum = -1;
        //上次现实中间宠物的等级
        private int petLevel = -1;

        public GameObject unLock;
        public GameObject upgrade;
        public GameObject oneKey;

        private void Awake()
        {
            EventTriggerListener.Get(unLock).SetEventHandle(EnumTouchEventType.OnClick, summon);
            EventTriggerListener.Get(upgrade).SetEventHandle(EnumTouchEventType.OnClick, Advance);
            EventTriggerListener.Get(oneKey).SetEventHandle(EnumTouchEventType.OnClick, OneKeyAdvance);
            // isChannelBtn mirrors UiMgr.Self.isStringentPrice and decides whether the locked
            // pet's button shows the price or the unlock label.
            if (UiMgr.Self.isStringentPrice)
            {
                isChannelBtn = true;
            }
            else
            {
                isChannelBtn = false;
            }
        }

        private void OnEnable()
        {
            showBtn();
        }

        /// <summary>
        /// GetValue stores the new index and level, so showBtn runs once per change rather than
        /// every frame.
        /// </summary>
        private void Update()
        {
            //当选择宠物的id和宠物等级和上次显示按钮不一样时刷新显示按钮
            if (tempSelectNum != UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum ||
                petLevel != Data.self.savePetLevels[UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum])
                showBtn();
        }
        //获取宠物值和种类
        void GetValue()
        {
            tempSelectNum = UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum;
            petLevel = Data.self.savePetLevels[tempSelectNum];
            // The cost row is indexed by pet, so UiMgr.Self.upPetCost needs an entry for each pet.
            cost = UiMgr.Self.upPetCost[tempSelectNum];
        }

        /// <summary>
        /// 召唤、升级、满级按钮的显示
        /// </summary>
        private void showBtn()
        {
            GetValue();

            // The one-key button is hidden first and re-shown only in the upgrade branch, so
            // locked pets and pets at full level never show it.
            OneKeyTF.gameObject.SetActive(false);
            //宠物等级 小于等于0 显示召唤物
            if (petLevel <= 0)
            {
                SummonTF.gameObject.SetActive(true);
                upLevelTF.gameObject.SetActive(false);
                fullLevelTF.gameObject.SetActive(false);
                #region 召唤物设置现实文字
                BuyCost.text = "<size=33>" + ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].Price + "</size>元购买";

                #endregion
            }
            else if (petLevel > 0 && petLevel < cost.maxLevel)//当宠物等级大于0且小于等级上限时  显示召唤升级
            {
                SummonTF.gameObject.SetActive(false);
                upLevelTF.gameObject.SetActive(true);
                fullLevelTF.gameObject.SetActive(false);
                OneKeyTF.gameObject.SetActive(true);

                //显示按钮上的金币和食物
                upCostCoin = cost.coinBase + petLevel * cost.coinAddWithLevel;
                // Coins grow linearly: with coinBase 100, coinAddWithLevel 50 and level 3, the
                // upgrade costs 100 + 3*50 = 250 coins.
                CoinCost.text = "<size=22>" + upCostCoin + "</size>金币";

                // Food grows geometrically and is truncated: petFoodBase 10, costCliff 1.5 and
                // level 3 give 10 * 1.5^2 = 22.5, so 22 rations; level 1 costs exactly the base.
                upCostPetFood = (int)(cost.petFoodBase * Mathf.Pow(cost.costCliff, petLevel - 1));
                FeedCost.text = "<size=22>" + (upCostPetFood) + "</size>" + "口粮";

                // The diamond price follows the same curve. All three costs are computed only
                // here, so while the pet is locked or at full level the cost fields keep their
                // previous values.
                upGradeDiomandCost = (int)(cost.diamondBase * Mathf.Pow(cost.costCliff, petLevel - 1));
            }
            else //当宠物等级大于上限 值显示满级
            {
                SummonTF.gameObject.SetActive(false);
                upLevelTF.gameObject.SetActive(false);
                fullLevelTF.gameObject.SetActive(true);
            }
            unlockTips.gameObject.SetActive(false);
            onekeyTips.gameObject.SetActive(false);
            // Each tip is visible only while its button's container is active.
            if (SummonTF.gameObject.activeSelf)
            {
                unlockTips.gameObject.SetActive(true);

            }
            if (OneKeyTF.gameObject.activeSelf)
            {
                onekeyTips.gameObject.SetActive(true);

            }

            if (petLevel <= 0)
            {
                // This overrides the text set in the first branch, so without stringent pricing
                // the locked button reads as an unlock label while the tip still shows the price.
                if (isChannelBtn)
                {
                    BuyCost.text = "<size=33>" + ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].Price + "</size>元购买";
                }
                else
                {
                    BuyCost.text = "解锁";
                }
                unlockTips.text = string.Format("价格：{0}元", ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].Price);
            }
            foreach (GameObject go in goHide)
            {
                go.SetActive(false);
            }
        }

        //召唤物按钮方法
        void summon(GameObject _listener, object _args, params object[] _params)
        {
            GetValue();


            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[1]);
            // Summoning never checks local funds; the whole unlock goes through the payment
            // platform.
            buyPet();
        }

        //宠物升级方法
        void Advance(GameObject _listener, object _args, params object[] _params)
        {
            GetValue();

            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[1]);
            // ConsumeCoinCost both checks and spends. Only when it fails is SetUsePetFood asked
            // again, to find out which resource was short (2 for food, 1 for coins).
            if (!ConsumeCoinCost())
            {
                //如果食物少就提示买肉
                if (Data.self.SetUsePetFood(upCostCoin, upCostPetFood) == 2)
                {
                    UiMgr.Self.petSelectPanel.upgradepanel.gameObject.SetActive(true);
                }
                //如果金币少就提示买金币
                else if (Data.self.SetUsePetFood(upCostCoin, upCostPetFood) == 1)
                {
                    // The coin pack is chosen by the shortfall: a 250-coin upgrade with 100 coins
                    // saved looks up a pack for 150.
                    int sdkId = UiMgr.Self.mallCenter.commonGoods.GetCoinSdkId(upCostCoin - Data.self.saveCoin);
                    if (UiMgr.Self.IsSecondSure)
                    {
                        UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                        // With second confirmation on, the purchase starts only from the confirm
                        // panel's callback, which carries the sdkId captured here.
                        SecondSure.self.setProperty(secondSureType.Gold, UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(sdkId), () => { CoinBuy(sdkId); }, null);
                    }
                    else
                    {
                        CoinBuy(sdkId);
                    }
                }
            }
        }

        /// <summary>
        /// After the coins are bought, the upgrade is tried again for the pet and with the upgrade
        /// cost cached at click time, though the player may switch pets before the callback runs.
        /// </summary>
        public void CoinBuy(int sdkId)
        {
            int _temSelectNum = tempSelectNum, _upCostCoin = upCostCoin, _upCostPetFood = upCostPetFood;
            Payment.self.SetBuy(sdkId, () =>
            {
                UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);
                ChargeLog cl = new ChargeLog(sdkId, 0);
                Logment.self.setCharge(cl);
                // Restoring the captured pet and costs makes ConsumeCoinCost act on the clicked
                // pet rather than the one now shown; the fields keep these values until Update
                // sees a difference and refreshes.
                tempSelectNum = _temSelectNum;
                upCostCoin = _upCostCoin;
                upCostPetFood = _upCostPetFood;
                ConsumeCoinCost();
            });
        }

        bool ConsumeCoinCost()
        {
            //如果宠物升级用的金币没有超过存储的金币就减少相应的金币数量
            if (Data.self.SetUsePetFood(upCostCoin, upCostPetFood) == 0)
            {
                Data.self.savePetLevels[tempSelectNum] += 1;
                //宠物升级打点
                int itemID = ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].ItemId;
                int cardType = 2;
                int cardNum = upCostCoin;
                int consumeType = 4;
                int afterItemID = ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].ItemId;
                int level = Data.self.savePetLevels[tempSelectNum];
                ConsumeLog cl = new ConsumeLog(itemID, cardType, cardNum, consumeType, afterItemID, level);
                Logment.self.setConsumeLog(cl);
                Data.self.SetSaveData();
                showSuccess(false);

                return true;
            }
            return false;
        }



        void upgradeByDiamond()
        {
            GetValue();
            int sdkId = UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(upGradeDiomandCost - Data.self.saveDiamond);
            //消耗走打点仓库内的余额，如果不足，弹出购买钻石窗口并且钻石消耗成功则突破成功，如果钻石购买未成功则扣费失败，终止突破 
            if (!ConsumeDiamondCost(upGradeDiomandCost, false))
            {
                if (UiMgr.Self.IsSecondSure)
                {
                    UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                    SecondSure.self.setProperty(secondSureType.Diamond, UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(sdkId), () => { DiamondBuy(sdkId); }, null);
                }
                else
                {
                    DiamondBuy(sdkId);
                }
            }
        }
        private void DiamondBuy(int sdkId)
        {
            Payment.self.SetBuy(sdkId, () =>
            {
                UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);
                ChargeLog cl = new ChargeLog(sdkId, 0);
                Logment.self.setCharge(cl);
                ConsumeDiamondCost(upGradeDiomandCost, false);
            });
        }
        //钻石消耗
        bool ConsumeDiamondCost(int diamondCost, bool isOneKey)
        {
            //如果钻石足够，扣钱
            if (Data.self.SetUseDiamond(diamondCost))
            {
                if (!isOneKey)//如果不是一键升级
                {
                    Data.self.savePetLevels[tempSelectNum] += 1;
                    //宠物升级打点
                    int itemID = ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].ItemId;
                    int cardType = 1;
                    int cardNum = diamondCost;
                    int consumeType = 4;
                    int afterItemID = ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].ItemId;
                    int level = Data.self.savePetLevels[tempSelectNum];
                    ConsumeLog cl = new ConsumeLog(itemID, cardType, cardNum, consumeType, afterItemID, level);
                    Logment.self.setConsumeLog(cl);
                }
                //如果是一键升级
                else
                {
                    Data.self.savePetLevels[tempSelectNum] = UiMgr.Self.upPetCost[tempSelectNum].maxLevel;
                    #region 上报点卡信息
                    ConsumeLog cl = new ConsumeLog();
                    cl.itemID = 48;
                    // The chapter field is one-based and is filled only while the game panel is
                    // active; otherwise the log gets -9999.
                    cl.capterLevel = UiMgr.Self.gamePanel.gameObject.activeSelf ? Data.self.curChapterI + 1 : -9999;
                    cl.capterMaxLevel = Data.self.GetMaxUnlockChapterI() + 1;
                    cl.ConsumeCardNum = 1;
                    cl.consumeDiamond = diamondCost;
                    cl.consumeItem = 3 + "_" + 48 + "_" + 5 + "_" + ReadData.self.DicData[UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum]].ItemId + "_" + Data.self._savePlayers[Data.self.curPlayerI].level + "_1";
                    cl.uiPos = 9;
                    Logment.self.setConsumeLog(cl);
                    #endregion
                }
                // Both branches share the save and the success refresh, which re-shows the avatar
                // for tempSelectNum.
                Data.self.SetSaveData();
                showSuccess(false);

                return true;
            }
            return false;
        }
        //一键升级
        void OneKeyAdvance(GameObject _listener, object _args, params object[] _params)
        {
            GetValue();

            // One-key plays button clip 2, while summon and single upgrade play clip 1.
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[2]);
            upMaxLevel();
        }

        void upMaxLevel()
        {
            // The pet is captured now because the player may switch pets before the payment
            // callback runs.
            int _temSelectNum = tempSelectNum;
            // The price is the fixed OneKeyCost whatever the current level.
            if (!ConsumeDiamondCost(OneKeyCost, true))
            {
                // The diamond pack matches the shortfall: with 300 diamonds saved, a pack for 888
                // - 300 = 588 is requested.
                int sdkId = UiMgr.Self.mallCenter.commonGoods.GetDiamondSdkId(OneKeyCost - Data.self.saveDiamond);
                if (UiMgr.Self.IsSecondSure)
                {
                    UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                    // Both branches run the same payment callback, which restores the captured
                    // index so the retried spend maxes the clicked pet; the confirm panel only
                    // delays the start until the player accepts.
                    SecondSure.self.setProperty(secondSureType.Diamond, UiMgr.Self.mallCenter.commonGoods.GetPriceOfGoods(sdkId), () =>
                    {
                        Payment.self.SetBuy(sdkId, () =>
                        {
                            UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);
                            ChargeLog cl = new ChargeLog(sdkId, 0);
                            Logment.self.setCharge(cl);
                            tempSelectNum = _temSelectNum;
                            ConsumeDiamondCost(OneKeyCost, true);
                        });
                    }, null);
                }
                else
                {
                    Payment.self.SetBuy(sdkId, () =>
                    {
                        UiMgr.Self.mallCenter.commonGoods.CoinDiamondBuyBack(sdkId);
                        ChargeLog cl = new ChargeLog(sdkId, 0);
                        Logment.self.setCharge(cl);
                        tempSelectNum = _temSelectNum;
                        ConsumeDiamondCost(OneKeyCost, true);
                    });
                }
            }
        }
        void buyPet()
        {
            // Each pet has its own platform product in PetSdkId, indexed like the other pet
            // arrays.
            int sdkId = UiMgr.Self.petSelectPanel.PetSdkId[tempSelectNum];
            int _temSelectNum = tempSelectNum;
            Payment.self.SetBuy(sdkId, () =>
            {
                // The captured index is passed on, so the bought pet is the one credited even if
                // the selection changed meanwhile; this charge log uses 1 as its second argument,
                // where coin and diamond packs use 0.
                buyPetBack(_temSelectNum);
                ChargeLog cl = new ChargeLog(sdkId, 1);
                Logment.self.setCharge(cl);
            });
        }
        //购买兽宝片
        private void buyPetBack(int petI)
        {
            // Buying adds one level, so a locked pet at 0 becomes level 1 and owned.
            Data.self.savePetLevels[petI]++;

            //如果当前时宠物界面就直接跳到战斗界面
            if (petI == tempSelectNum)
            {
                UiMgr.Self.petSelectPanel.fight.GotoFight(gameObject);
            }
            // showSuccess refreshes the currently selected pet, which may differ from petI, and
            // summons skip the upgrade success panel.
            showSuccess(true);
            Data.self.SetSaveData();
        }


        /// <summary>
        /// Shared success step: it updates fighting power, plays the upgrade sound and calls
        /// showAvatar, which re-tweens the carousel and plays the pet's voice again.
        /// </summary>
        void showSuccess(bool isSummon)
        {
            UiMgr.Self.setFightingPower();
            Data.self.SetPlayEffectAC(UiMgr.Self.upGradeAudioClip);
            UiMgr.Self.petSelectPanel.midPetCtl.showAvatar(tempSelectNum);
            if (!isSummon)
            {
                // An already open success panel is switched off first, so showUp always starts
                // from an inactive panel.
                if(UiMgr.Self.upSuccessPanel.gameObject.activeSelf)
                {
                    UiMgr.Self.upSuccessPanel.gameObject.SetActive(false);
                }
                UiMgr.Self.upSuccessPanel.showUp(false);
            }
        }
    }
}
