using UnityEngine;
using UnityEngine.EventSystems;

namespace GamePanel
{
    // 游戏内界面：摇杆、攻击按钮与暂停按钮
    public class GamePanel : MonoBehaviour
    {
        public GameObject stopBtn;
        public Transform joystickKnob;
        // 摇杆最大偏移与死区
        public float joystickRadius, joystickDeadZone;
        public TaskShow taskShow;
        private float startZ, dragStartX;
        private bool isRunAttackDown, isAttackDown;

        public GameMode TemGameMode => Data.self.curGameMode;

        // 摇杆方向：1 向右，-1 向左，0 在死区内
        public int JoystickDir => Mathf.Abs(joystickKnob.localPosition.x) > joystickDeadZone ? (joystickKnob.localPosition.x > 0 ? 1 : -1) : 0;

        // 按住任一攻击按钮
        public bool IsAttackDown => isRunAttackDown || isAttackDown;

        void OnEnable()
        {
            startZ = Player.self.transform.position.z;
        }

        // 玩家离本界面上次打开时所在位置的距离（z）
        public float GetPlayerRunDistance()
        {
            return Mathf.Abs(Player.self.transform.position.z - startZ);
        }

        // 摇杆：从按下处拖动，摇杆跟着手指，偏移不超过半径
        public void SetBeginDrag(BaseEventData baseEventData)
        {
            dragStartX = Input.mousePosition.x;
        }

        public void SetDrag(BaseEventData baseEventData)
        {
            joystickKnob.localPosition = new Vector3(Mathf.Clamp(Input.mousePosition.x - dragStartX, -joystickRadius, joystickRadius), 0f, 0f);
        }

        public void SetJoySticMove()
        {
            joystickKnob.localPosition = Vector3.zero;
        }

        // 按下攻击按钮立即攻击，按住时按攻击间隔连续攻击
        public void SetRunAttackDown()
        {
            isRunAttackDown = true;
            Player.self.SetAttack();
        }

        public void SetAttackDown()
        {
            isAttackDown = true;
            Player.self.SetAttack();
        }

        public void SetRunAttackMove()
        {
            isRunAttackDown = false;
        }

        public void SetAttackMove()
        {
            isAttackDown = false;
        }

        public void SetStopBtn(bool isShow)
        {
            stopBtn.SetActive(isShow);
        }
    }
}
