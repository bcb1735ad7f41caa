/*
 * Handles the shop's coin, item and diamond buttons and the lookup of goods by SDK id. Awake wires
 * one click handler per child button, passing the child's index. A click buys through
 * Payment.self.SetBuy with SdkIds[index]; its callback grants the goods and logs a ChargeLog.
 * Amounts come from ReadData.self.DicData[sdkId].level. Buttons 0 and 1 grant coins, and buttons 3
 * to 5 grant diamonds. The public helpers give other code the pack that covers a shortfall, a
 * pack's [amount, price], and a grant after such a buy.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Mall
{
    public class CommonGoods : MonoBehaviour
    {
        Button[] Btns;
        [SerializeField]
        int[] SdkIds;
        private void Awake()
        {
            var tCount = transform.childCount;
            // Buttons are indexed by child order, so SdkIds must list ids in that same order.
            Btns = new Button[tCount];

            for (int i = 0; i < tCount; i++)
            {            
                Btns[i] = transform.GetChild(i).GetComponent<Button>();
                // The loop index is passed as the extra handler argument and read back as
                // _params[0] in SetBuyGoods.
                EventTriggerListener.Get(Btns[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, SetBuyGoods, i);
            }
        }
        private void SetBuyGoods(GameObject _listener, object _args, params object[] _params)
        {
            var index = (int)_params[0];

            // Clicks on the third child button (index 2) are ignored here.
            if (index == 2) { return; }
            
            BuyGoods(index);
            Data.self.SetPlayEffectAC(UiMgr.Self.uiBtnAudioClip[1]);
        }

        private void BuyGoods(int index)
        {      
            var SdkId = SdkIds[index];
            Payment.self.SetBuy(SdkId, ()=> 
            {
                // Goods are granted only inside the callback given to SetBuy.
                DataProcess(index);

                var tLog = new ChargeLog(SdkId, 0);
                Logment.self.setCharge(tLog);
            });
        }

        private void DataProcess(int index)
        {
            var SdkId = SdkIds[index];

            // Index ranges choose the currency: 0 and 1 add coins, 3 to 5 add diamonds, and any
            // other index grants nothing.
            if (index < 2)
            {
                CoinProcess(SdkId);
            }
            else if (index == 2)
            {
                PropProcess(SdkId);
            }
            else if (index > 2 && index < 6)
            {
                DiamondProcess(SdkId);
            }

        }

        private void CoinProcess(int sdkId)
        {
            Data.self.saveCoin += ReadData.self.DicData[sdkId].level;

            Data.self.SetSaveData();
        }

        private void PropProcess(int sdkId)
        {
            Data.self.saveBeStrongNum += 10;
            Data.self.SetSaveData();
        }

        private void DiamondProcess(int sdkId)
        {
            Data.self.saveDiamond += ReadData.self.DicData[sdkId].level;
            Data.self.SetSaveData();
        }

        /// <summary>
        /// 缺少多少金币时获得金币购买的id
        /// </summary>
        /// <param name="lackCoinNum"></param>
        /// <returns></returns>
        public int GetCoinSdkId(int lackCoinNum)
        {
            // Returns the first coin pack whose amount covers the shortfall, so SdkIds[0] is
            // expected to hold the smaller pack; e.g. with packs of 100 and 500, a shortfall of
            // 300 picks SdkIds[1].
            if (lackCoinNum <= ReadData.self.DicData[SdkIds[0]].level)
            {
                return SdkIds[0];
            }
            else if (lackCoinNum <= ReadData.self.DicData[SdkIds[1]].level)
            {
                return SdkIds[1];
            }
            else
            {
                // A shortfall larger than every pack still returns the largest pack, SdkIds[1].
                print("找不到");
                return SdkIds[1]; 
            }
        }

        /// <summary>
        /// 缺少钻石时获得钻石购买的id
        /// </summary>
        /// <param name="lackDiamondNum"></param>
        public int GetDiamondSdkId(int lackDiamondNum)
        {
            // Same search over the diamond packs at SdkIds[3], [4] and [5], falling back to [5]
            // when none is large enough.
            if (lackDiamondNum <= ReadData.self.DicData[SdkIds[3]].level)
            {
                return SdkIds[3];
            }
            else if (lackDiamondNum <= ReadData.self.DicData[SdkIds[4]].level)
            {
                return SdkIds[4];
            }
            else if (lackDiamondNum <= ReadData.self.DicData[SdkIds[5]].level)
            {
                return SdkIds[5];
            }
            else
            {
                print("找不到");
                return SdkIds[5];
            }
        }

        /// <summary>
        /// 根据sdkId得到当前商品[数量，价格]
        /// </summary>
        /// <param name="sdkId"></param>
        /// <returns></returns>
        public int[] GetPriceOfGoods(int sdkId)
        {
            // The price is truncated to an int; index 0 is the amount, index 1 the price.
            return new int[2] { ReadData.self.DicData[sdkId].level, (int)ReadData.self.DicData[sdkId].Price };
        }
        /// <summary>
        /// 金币钻石不足时，购买处理
        /// </summary>
        /// <param name="SdkId"></param>
        public void CoinDiamondBuyBack(int SdkId)
        {
            // Unknown ids grant nothing and do not save.
            if (!ReadData.self.DicData.ContainsKey(SdkId))
            {
                return;
            }

            ProcessData(SdkId);
        }

        private void ProcessData(int SdkId)
        {
            // Here the branch is on the SDK id value itself, not on a button index: ids below 3
            // add coins, ids 3 to 5 add diamonds, and any other known id only saves.
            if (SdkId < 3)
            {
                Data.self.saveCoin += ReadData.self.DicData[SdkId].level;
            }
            else if (SdkId > 2 && SdkId < 6)
            {
                Data.self.saveDiamond += ReadData.self.DicData[SdkId].level;
            }

            Data.self.SetSaveData();
        }
    }
}
