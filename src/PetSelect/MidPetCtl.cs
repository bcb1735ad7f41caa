/*
 * Runs the central pet carousel: one avatar is visible at a time, and petFather slides
 * horizontally so the chosen slot is centred. Each enable picks a random pet or the saved pet as
 * the starting index. The index then changes through the arrow buttons, through drags or through
 * outside calls to showAvatar, and every one of these paths ends in showAvatar. Other pet-screen
 * components poll tempSelectNum to follow the choice.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace PetSelect
{
    public class MidPetCtl : MonoBehaviour
    {
        public RectTransform petFather;


        //宠物图片

        public Transform[] petAvatar;
        //每两个宠物之间的移动距离
        public float showMove;
        //宠物移动时间
        public float moveTm;
        [System.NonSerialized]
        public int tempSelectNum;

        private int petLevel;

        private bool IsDoEnable = false;

        public GameObject left;
        public GameObject right;

        private float LastMousePositionX;
        private void Awake()
        {
            EventTriggerListener.Get(left).SetEventHandle(EnumTouchEventType.OnClick, selectLeft);
            EventTriggerListener.Get(right).SetEventHandle(EnumTouchEventType.OnClick, selectRight);
            IsDoEnable = false;
        }

        private void Start()
        {
            showAvatar(tempSelectNum);
            // Start runs after the first OnEnable, so the first display happens here and the flag
            // lets later enables do the refresh themselves.
            IsDoEnable = true;
        }

        private void OnEnable()
        {
            if(UiMgr.Self.IsCanPopUp)
            {
                // The int overload of Random.Range excludes the upper bound, so this picks pet 0
                // to 3.
                tempSelectNum =Random.Range(0, 4);
            }
            else
            {
                tempSelectNum = Data.self.savePetI < 0 ? 0 : (int)Data.self.savePetI;
            }

            if (IsDoEnable)
            {
                showAvatar(tempSelectNum);
            }

            // An owned pet (level above zero) is handed straight to the fight component.
            if (Data.self.savePetLevels[tempSelectNum] > 0)
            {
                UiMgr.Self.petSelectPanel.fight.GotoFight(gameObject);
            }
        }


        //下一个宠物界面
        private void selectRight(GameObject _listener, object _args, params object[] _params)
        {
            //影藏当前在展示的宠物
            petAvatar[tempSelectNum].gameObject.SetActive(false);

            tempSelectNum++;
            //当前下标大于宠物的数量，就设置显示宠物的下标为0，然后设置整体位置为-showMove
            //再调用showAvatar方法
            if (tempSelectNum > petAvatar.Length - 1)
            {
                tempSelectNum = 0;
                // The strip jumps one slot before slot 0, so the tween in showAvatar slides in
                // from the same side instead of sweeping back across every pet.
                petFather.localPosition = new Vector3(-showMove, 0, 0);
            }
            showAvatar(tempSelectNum);
        }

        //上一个宠物界面
        private void selectLeft(GameObject _listener, object _args, params object[] _params)
        {
            //影藏当前在展示的宠物
            petAvatar[tempSelectNum].gameObject.SetActive(false);

            tempSelectNum--;
            //当前下标小于0，就设置显示宠物的下标为宠物数量-1，然后设置整体位置为showMove * petAvatar.Length
            //再调用showAvatar方法
            if (tempSelectNum < 0)
            {
                tempSelectNum = petAvatar.Length - 1;
                // Mirror of the right wrap: with 4 pets and showMove 300, the strip jumps to 1200
                // and then tweens to the last slot at 900.
                petFather.localPosition = new Vector3(showMove * petAvatar.Length, 0, 0);
            }


            showAvatar(tempSelectNum);
        }

        //显示当前宠物方法
        public void showAvatar(int num)
        {
            // Slot i sits at showMove * i, so pet 2 with showMove 300 tweens to x = 600;
            // SetUpdate(true) keeps the tween running when Time.timeScale is 0.
            tempSelectNum = num;
            hidePetAvatar();
            //设置正中间那个宠物显示
            petAvatar[tempSelectNum].gameObject.SetActive(true);
            //控制移动数值展示区域上下移动
            UiMgr.Self.petSelectPanel.petProperty.backForthMove.Move();
            //整体宠物界面移动到正中心显示的距离，时间为moveTm
            petFather.DOLocalMoveX(showMove * tempSelectNum, moveTm, false).SetUpdate(true);

            UiMgr.Self.setFightingPower();

            // petAudioClip is indexed by pet number and needs one clip per pet.
            Data.self.SetPlaySpeakAC(UiMgr.Self.petAudioClip[num]);
        }

        //影藏所有宠物
        private void hidePetAvatar()
        {
            for (int i = 0; i < petAvatar.Length; i++)
            {
                petAvatar[i].gameObject.SetActive(false);
            }
        }
        public void SetBeginDrag(BaseEventData baseEventData)
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // On iPhone only a single touch is read; any other touch count keeps the previous
                // start value.
                if (Input.touchCount == 1)
                {
                    LastMousePositionX = Input.GetTouch(0).position.x;
                }
            }
            else
            {
                LastMousePositionX = Input.mousePosition.x;
            }
        }
        public void SetDrag(BaseEventData baseEventData)
        {
            float moveX = 0f;
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (Input.touchCount == 1)
                {
                    moveX = Input.GetTouch(0).position.x - LastMousePositionX;
                    // The delta is measured from the previous drag event, because the reference is
                    // reset after each one, so a single event must move 100 pixels or more to
                    // flip; dragging right shows the previous pet and dragging left shows the
                    // next.
                    if (moveX >= 100)
                    {
                        selectLeft(this.gameObject, null);
                    }
                    else if (moveX <= -100)
                    {
                        selectRight(this.gameObject, null);
                    }
                    LastMousePositionX = Input.GetTouch(0).position.x;
                }
            }
            else
            {
                moveX = Input.mousePosition.x - LastMousePositionX;
                if (moveX >= 100)
                {
                    selectLeft(this.gameObject, null);
                }
                else if (moveX <= -100)
                {
                    selectRight(this.gameObject, null);
                }
                LastMousePositionX = Input.mousePosition.x;
            }

        }
    }
}
