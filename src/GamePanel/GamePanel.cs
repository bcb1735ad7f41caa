using UnityEngine;

namespace GamePanel
{
    // 游戏内界面：摇杆与暂停按钮
    public class GamePanel : MonoBehaviour
    {
        public GameObject stopBtn;
        public Transform joystickKnob;
        private float startZ;

        public GameMode TemGameMode => Data.self.curGameMode;

        void OnEnable()
        {
            startZ = Player.self.transform.position.z;
        }

        // 玩家离本界面上次打开时所在位置的距离（z）
        public float GetPlayerRunDistance()
        {
            return Mathf.Abs(Player.self.transform.position.z - startZ);
        }

        public void SetJoySticMove()
        {
            joystickKnob.localPosition = Vector3.zero;
        }

        // 攻击按钮没有按住的状态要松开（主角不由界面操控）
        public void SetRunAttackMove()
        {
        }

        public void SetAttackMove()
        {
        }

        public void SetStopBtn(bool isShow)
        {
            stopBtn.SetActive(isShow);
        }
    }
}
