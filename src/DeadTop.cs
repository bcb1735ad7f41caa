/*
 * Root of the death screen. Enabling it pauses time, stops background audio, pushes LogUiPos.dead
 * onto UiMgr.Self.UiPos and shows either DeadPanel or the DeadGift recharge offer. Disabling it
 * unpauses, pops that entry and hides both children.
 */
using UnityEngine;
public class DeadTop : MonoBehaviour
{
    //  死亡界面
    public DeadPanel deadPanel;

    // 死亡时的充值奖励
    public DeadGift deadGift;

    // 显示充值奖励次数
    private int showNum;
    public AudioClip DeadAudioClip;

    void OnEnable()
    {
        TimeScale.SetPause(true);
        Data.self.bgAS.Stop();
        UiMgr.Self.UiPos.Add(LogUiPos.dead);
        Data.self.SetPlaySpeakAC(DeadAudioClip);

        // 角色生存
        if (Data.self._savePlayers[Data.self.curPlayerI].level > 0)
        {
            // A levelled character with its free revive unused goes straight to the death panel,
            // plus the death teach if isStartOwn and below max level. Once that revive is used,
            // the recharge gift may take the panel's place.
            if (!Data.self.saveIsFirstDead)
            {
                deadPanel.gameObject.SetActive(true);
                if (Data.self._savePlayers[Data.self.curPlayerI].level < UiMgr.Self.PlayerProperty[Data.self.curPlayerI].RoleMaxlevel 
                    && Player.self != null && Player.self.isStartOwn)
                {
                    UiMgr.Self.teachPanel.SetStartTeach(TeachPanel.TeachEnum.Dead);
                }

            }
            else if (!ShowDeadGift())
            {
                deadPanel.gameObject.SetActive(true);
            }
        }
        else
        {
            // Level 0 always gets the death panel, plus the resurgence teach until that teach is
            // done.
            deadPanel.gameObject.SetActive(true);
            if (! Data.self.saveIsTeachResurgence)
            {
                UiMgr.Self.teachPanel.SetStartTeach(TeachPanel.TeachEnum.Resurgence); 
            }
        }
    }

    void OnDisable()
    {
        TimeScale.SetPause(false);
        // Removes only the top entry, matching the single Add in OnEnable.
        if (UiMgr.Self.UiPos.Count >= 1)
        {
            UiMgr.Self.UiPos.RemoveAt(UiMgr.Self.UiPos.Count - 1);
        }
        deadPanel.gameObject.SetActive(false);
        deadGift.gameObject.SetActive(false);
    }
    
    // 显示死亡充值
    private bool ShowDeadGift()
    {
         // No gift for paying players, when saveYiMao is set, when the config is empty, or once
         // showNum reaches the config's "three". showNum is an instance field, so it counts across
         // enables.
         if (Data.self.savePayNum > 0 || Data.self.saveYiMao || AldeniaManager.self.deadGift.Count <= 0 
            ||  showNum >= AldeniaManager.self.deadGift[0].three)
        {
            return false;
        }
         // Integer Random.Range excludes the upper bound, so num is 1 to 99. A config "one" of 30
         // shows the gift on 30 of 99 rolls.
         int num = Random.Range(1, 100);
         if (num > AldeniaManager.self.deadGift[0].one)
         {
             return false;
         }
         showNum++;
        deadGift.gameObject.SetActive(true);
        return true;
    }
}
