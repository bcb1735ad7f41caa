/*
 * Wires the mail button so a click first sends the player's pay totals, chapter and player level
 * to AldeniaManager and then opens the mail view. A tip object is shown only while AldeniaManager
 * reports at least one unread mail. The tip is rechecked each time this object is enabled and
 * whenever SetUnReadMailTip is called from outside.
 */
using UnityEngine;

namespace Start
{
    public class Mail : MonoBehaviour
    {
        public GameObject mailBtn;
        public GameObject tipObj;

        void Awake()
        {
            EventTriggerListener.Get(mailBtn).SetEventHandle(EnumTouchEventType.OnClick, SetMail);
        }

        void OnEnable()
        {
            SetUnReadMailTip();
        }

        void SetMail(GameObject _listener, object _args, params object[] _params)
        {
            // The last argument is built as "itemId_1_level,3_beStrong_0"; for example, curPlayerI
            // 1 at level 12 with saveBeStrongNum 3 gives "6_1_12,3_3_0".
            AldeniaManager.self.setActivityUI(0, Data.self.saveDayPayRmbNum, Data.self.saveAllPayRmbNum, Data.self.savePassChapterI + 1, GetCurPlayerItemID() + "_1_" + Data.self._savePlayers[Data.self.curPlayerI].level + ",3_" + Data.self.saveBeStrongNum + "_0");
            Debug.Log("show mail");
            AldeniaManager.self.SetShowMail();
        }

        public void SetUnReadMailTip()
        {
            tipObj.SetActive(AldeniaManager.self.GetUnReadMailNum() > 0);
        }

        /// <summary>
        /// Player indices 0 to 3 map to fixed ids; any other index logs a message and returns -1,
        /// which then goes into the payload string unchanged.
        /// </summary>
        int GetCurPlayerItemID()
        {
            int i = Data.self.curPlayerI;
            int itemId = -1;
            switch (i) {
                case 0:
                itemId = 5;
                break;
                case 1:
                itemId = 6;
                break;
                case 2:
                itemId = 7;
                break;
                case 3:
                itemId = 35;
                break;

            }

            if(itemId == -1){
                Debug.Log("Data.self.curPlayerI is error!");
            }
            return itemId;
        }
    }
}
