/*
 * Runs the row of pet head buttons under the carousel, with one child per pet in child order.
 * Clicking a head selects that pet through showAvatar. Update watches MidPetCtl's selection,
 * raises the chosen head image to TopPosY and resets the others to their starting positions.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace PetSelect
{
    public class SelectPetImg : MonoBehaviour
    {
        private int childCount;
        private Button[] HeadBtns;
        private Transform[] HeadImg;
        private Vector3[] InitPoss;
        //全局的宠物图片位置
        public int TopPosY;
        public float moveTime;
        private int curPetI = -1;

        // Use this for initialization
        void Start()
        {
            childCount = transform.childCount;
            HeadBtns = new Button[childCount];
            HeadImg = new Transform[childCount];
            InitPoss = new Vector3[childCount];
            // Each child must hold a Button whose first child is the head image, and that image's
            // first child is the highlight that ShowOneImg turns on.
            for (int i = 0; i < childCount; i++)
            {
                HeadBtns[i] = transform.GetChild(i).GetComponent<Button>();
                HeadImg[i] = HeadBtns[i].transform.GetChild(0);
                InitPoss[i] = HeadImg[i].GetComponent<RectTransform>().anchoredPosition3D;
                //切换宠物界面宠物
                EventTriggerListener.Get(HeadBtns[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, SelectPet, i);
            }
        }

        void Update()
        {
            // curPetI starts at -1, so the first Update always draws the selection.
            if (curPetI != UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum)
            {
                ShowOneImg();
            }
        }

        private void SelectPet(GameObject _listener, object _args = null, params object[] _params)
        {
            // The pet index is the loop index bound as an event parameter in Start, so child order
            // must match pet order.
            int i = (int)_params[0];
            UiMgr.Self.petSelectPanel.midPetCtl.showAvatar(i);
        }
        /// <summary>
        /// 重置底部图片的位置
        /// </summary>
        private void InitAllHeadImg()
        {
            for (int i = 0; i < childCount; i++)
            {
                // Running tweens are killed first; otherwise an unfinished raise would keep moving
                // a head after its position is reset.
                HeadImg[i].GetComponent<RectTransform>().DOKill();
                HeadImg[i].GetComponent<RectTransform>().anchoredPosition3D = InitPoss[i];
                HeadImg[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 那个被选中就显示哪个，其他小图片位置初始化
        /// </summary>
        private void ShowOneImg()
        {
            curPetI = UiMgr.Self.petSelectPanel.midPetCtl.tempSelectNum;
            InitAllHeadImg();
            // SetUpdate(true) lets the raise play even while Time.timeScale is 0.
            HeadImg[curPetI].GetComponent<RectTransform>().DOLocalMoveY(TopPosY, moveTime, false).SetUpdate(true);
            HeadImg[curPetI].transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
