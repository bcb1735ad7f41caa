/*
 * ShowRole shows only the role model at index playerI and hides the rest, stores playerI as the
 * current role, and can also play the selection voice.
 */
using UnityEngine;

namespace RoleSelect
{
    // 角色选择界面的角色模型
    public class MovePlayer : MonoBehaviour
    {
        public GameObject[] roles;

        public void ShowRole(int playerI, bool isPlayAudio = true)
        {
            for (int i = 0; i < roles.Length; i++)
            {
                roles[i].SetActive(i == playerI);
            }
            Data.self.curPlayerI = playerI;
            if (isPlayAudio)
            {
                Data.self.SetPlaySpeakAC(UiMgr.Self.SelectAudioClip);
            }
        }
    }
}
