using UnityEngine;

namespace GamePanel
{
    // 游戏内界面：摇杆、攻击按钮与暂停按钮
    public class GamePanel : MonoBehaviour
    {
        public GameObject stopBtn;
        public Transform joystickKnob;
        public bool isRunAttack, isAttack;
        private float startZ;

        public GameMode TemGameMode => Data.self.curGameMode;

        void OnEnable()
        {
            startZ = Player.self != null ? Player.self.transform.position.z : 0;
        }

        // 玩家离本界面上次打开时所在位置的距离（z）
        public float GetPlayerRunDistance()
        {
            if (Player.self == null)
            {
                return 0;
            }
            return Mathf.Abs(Player.self.transform.position.z - startZ);
        }

        public void SetJoySticMove()
        {
            joystickKnob.localPosition = Vector3.zero;
        }

        public void SetRunAttackMove()
        {
            isRunAttack = false;
        }

        public void SetAttackMove()
        {
            isAttack = false;
        }

        public void SetStopBtn(bool isShow)
        {
            stopBtn.SetActive(isShow);
        }
    }
}
