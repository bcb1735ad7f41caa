/*
 * Entrance intro. It shows the treasure image for characters 0 to 2 and the name texture for the
 * current character. After yanchishijian seconds it calls Player.self.SetGameStartShowRobot.
 * isSetShowRobot ensures that call still happens in OnDisable if the object is disabled before the
 * delay ends.
 */
using UnityEngine;
using UnityEngine.UI;

// 出场
namespace GamePanel
{
    public class ChuChang : MonoBehaviour
    {
        // 游戏外界面的展示，包括国宝和公司logo
        public Transform[] guoBaos;
        public RawImage guoBaoName;
        public Texture[] names;
        // 初始化需要等待的时间
        public float yanchishijian;
        private bool isSetShowRobot;

        void OnEnable()
        {
            isSetShowRobot = false;
            HideAllGuoBao();
            // Characters from index 3 up get no image, but names must still have an entry for
            // them.
            if (Data.self.curPlayerI < 3)
            {
                guoBaos[Data.self.curPlayerI].gameObject.SetActive(true);
            }

            guoBaoName.texture = names[Data.self.curPlayerI];
            Tool.SetCoroutine(this, () =>
            {
                isSetShowRobot = true;
                if (Player.self != null)
                {
                    Player.self.SetGameStartShowRobot();
                }
            }, yanchishijian);
        }

        void OnDisable()
        {
            // Covers a disable before the delayed callback, so the start step still runs.
            if (Player.self != null && !isSetShowRobot)
            {
                Player.self.SetGameStartShowRobot();
            }
            HideAllGuoBao();
        }

        private void HideAllGuoBao()
        {
            for (int i = 0; i < guoBaos.Length; i++)
            {
                guoBaos[i].gameObject.SetActive(false);
            }
        }
    }
}
