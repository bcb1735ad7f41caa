/*
 * Shows either a go-to-fight button or a carried marker for the pet selected in the pet panel.
 * Update polls the selected index and that pet's saved level, and redraws when either changes.
 * GotoFight saves the selected pet as the carried one.
 */
using UnityEngine;
using UnityEngine.UI;
namespace PetSelect
{
    public class Fight : MonoBehaviour
    {

        /* 以携带*/
        public Transform alreadFight;
        public GameObject GoToFightBtn;
        // Use this for initialization
        void Awake()
        {
            EventTriggerListener.Get(GoToFightBtn).SetEventHandle(EnumTouchEventType.OnClick, GotoFight);
        }

        /// <summary>
        /// Starting at -1 forces a redraw on the first Update.
        /// </summary>
        int tempSelectNum = -1;

        int petLevel = -1;

        // Update is called once per frame
        void Update()
        {
            // Polling both the index and the level also catches a level change on the same pet,
            // e.g. when it goes from 0 to 1.
            if (tempSelectNum != UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum || petLevel != Data.self.savePetLevels[UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum])
            {
                reFreshGoToBtn();
            }
        }

        public void GotoFight(GameObject _listener, object _args = null, params object[] _params)
        {
            Data.self.savePetI = UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum;
            Data.self.SetSaveData();
            GoToFightBtn.gameObject.SetActive(false);
            alreadFight.gameObject.SetActive(true);
            
        }

        private void reFreshGoToBtn()
        {
            tempSelectNum = UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum;
            petLevel = Data.self.savePetLevels[tempSelectNum];

            // A level of 0 or below hides both the button and the marker.
            if (Data.self.savePetLevels[UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum] <= 0)
            {
                 GoToFightBtn.gameObject.SetActive(false);
                alreadFight.gameObject.SetActive(false);
                return;
            }

            // The carried pet shows the marker instead of the button.
            if( Data.self.savePetI == UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum )
            {
                GoToFightBtn.gameObject.SetActive(false);

                alreadFight.gameObject.SetActive(true);
            }
            else
            {
                GoToFightBtn.gameObject.SetActive(true);
                alreadFight.gameObject.SetActive(false);
            }

        }
    }

}
