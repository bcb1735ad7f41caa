/*
 * Container for a chain of gift packs. ShowFreeBag0 finds the config entry whose "two" matches the
 * top of UiMgr.Self.UiPos, applies the limits and a roll against "three", then shows the free
 * pack. Claiming that pack leads to freeBag1 or smallBag. While the container is enabled back
 * navigation is blocked; disabling it restores back navigation and hides all three packs.
 */
using UnityEngine;

namespace DoubleGift
{
    // 双重奖励
    // 第一个弹出
    public class DoubleGift : MonoBehaviour
    {
        // 免费大礼包0
        public GameObject freeBag0;
        // 大礼包1
        public GameObject freeBag1;

        // 小礼品
        public GameObject smallBag;

        /// <summary>
        /// One counter shared by all config entries; it only grows in ShowFreeBag0.
        /// </summary>
        private int showNum;
        void Awake()
        {
        }

        void OnEnable()
        {
            UiMgr.Self.isCanBack = false;
        }

        void OnDisable()
        {
            UiMgr.Self.isCanBack = true;
            HideAll();
        }
        
        private void HideAll()
        {
            freeBag0.SetActive(false);
            freeBag1.SetActive(false);
            smallBag.SetActive(false);
        }

        // 弹出免费大礼包0
        public bool ShowFreeBag0()
        {
            for (int i = 0; i < AldeniaManager.self.doubleGift.Count; i++)
            {
                // Reads the last UiPos entry, so the stack must not be empty when this is called.
                if ((int)UiMgr.Self.UiPos[UiMgr.Self.UiPos.Count-1] == AldeniaManager.self.doubleGift[i].two)
                {
                    // showNum counts shows this session. Since the test is "showNum > four", it allows
                    // four+1 shows. Paying players or smallBag buyers never see it.
                    if (Data.self.savePayNum > 0 || Data.self.saveBuyThLib || showNum > AldeniaManager.self.doubleGift[i].four)
                    {
                        return false;
                    }
                    // Rolls 1 to 99; the pack shows only when the roll is at most "three".
                    int num = Random.Range(1, 100);
                    if (num > AldeniaManager.self.doubleGift[i].three)
                    {
                        return false;
                    }
                    showNum++;
                    gameObject.SetActive(true);
                    freeBag0.SetActive(true);
                    return true;
                }
            } return false;
        }

        // 弹出免费大礼包1
        public void ShowFreeBag1()
        {
            freeBag1.SetActive(true);
        }

        // 显示小礼包
        public void ShowSmall()
        {
            smallBag.SetActive(true);
        }
    }
}
