/*
 * Runs the "get stronger" panel: role, weapon and pet buttons lead to the matching upgrade
 * screens, and each frame at most one tip marks an upgrade still available to the current player.
 * If the game-win panel is up, navigation first reloads the "Clear" scene through the load panel
 * and only then opens the target screen. Otherwise it logs a page jump through Logment and opens
 * the target directly. On enable the panel pushes a close action onto UiMgr.Self.PanelAction, and
 * it pops the last entry on disable.
 */
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Strong
{
    public class StrongPanel : MonoBehaviour
    {
        /// <summary>
        /// Carries the chosen destination across the scene reload in StartGoBackCapter.
        /// </summary>
        public enum goType
        {
            RoleUp,
            WeaponUp,
            petUp,
        }
        /// <summary>
        /// Set by goRoleUp and HaveBuyAnyWeapon from Data.self.curPlayerI; goRoleUp passes it to
        /// ShowRole.
        /// </summary>
        private int curPlayerI;

        public Transform roleUP_tip;
        public Transform weaponUP_tip;
        public Transform petUP_tip;

        public GameObject role;
        public GameObject weapon;
        public GameObject pet;
        public GameObject close;

        void Awake()
        {
            EventTriggerListener.Get(role).SetEventHandle(EnumTouchEventType.OnClick, goRoleUp);
            EventTriggerListener.Get(weapon).SetEventHandle(EnumTouchEventType.OnClick, goWeaponUp);
            EventTriggerListener.Get(pet).SetEventHandle(EnumTouchEventType.OnClick, goPetUp);
            EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, closeStrongTF);
        }

        void OnEnable()
        {
            UiMgr.Self.PanelAction.Add(delegate
            {
                closeStrongTF(gameObject, null);
            });
        }

        /// <summary>
        /// Clears all three tips, then shows at most one. The role tip wins while the level is
        /// below RoleMaxlevel. For example, at level 30 of 30 with weapon 2 owned at level 3, only
        /// the weapon tip shows and the pet check is skipped.
        /// </summary>
        void Update()
        {
            roleUP_tip.gameObject.SetActive(false);
            weaponUP_tip.gameObject.SetActive(false);
            petUP_tip.gameObject.SetActive(false);

            if (Data.self._savePlayers[Data.self.curPlayerI].level < UiMgr.Self.PlayerProperty[Data.self.curPlayerI].RoleMaxlevel)
            {
                roleUP_tip.gameObject.SetActive(true);
            }
            else
            {
                roleUP_tip.gameObject.SetActive(false);
                // Index 0 is skipped; the first owned weapon with level 1 to 4 shows its tip and
                // returns out of Update, so pets are checked only when no weapon qualifies.
                for (int i = 0; i < Data.self._savePlayers[Data.self.curPlayerI].saveWeapons.Length; i++)
                {
                    if (i != 0 && Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[i].weaponLevel > 0 && Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[i].isHave && Data.self._savePlayers[Data.self.curPlayerI].saveWeapons[i].weaponLevel < 5)
                    {
                        weaponUP_tip.gameObject.SetActive(true);
                        return;
                    }
                }
                // Pet j qualifies if its level is above 0 and below upPetCost[j].maxLevel;
                // upPetCost must have at least as many entries as savePetLevels.
                for (int j = 0; j < Data.self.savePetLevels.Length; j++)
                {
                    if (Data.self.savePetLevels[j] > 0 && Data.self.savePetLevels[j] <UiMgr.Self.upPetCost[j].maxLevel)
                    {
                        petUP_tip.gameObject.SetActive(true);
                        break;
                    }
                }
            }
        }

        void OnDisable()
        {
            if (UiMgr.Self.PanelAction.Count > 0)
            {
                UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
            }
        }

        void goRoleUp(GameObject _listener, object _args, params object[] _params)
        {
            curPlayerI = Data.self.curPlayerI;
            if (UiMgr.Self.GameWinPanelTF.gameObject.activeSelf)
            {
                StartCoroutine(StartGoBackCapter(goType.RoleUp));
            }
            else
            {
                // Type 2 page jump from the "get stronger" page to the target page, with the
                // player's uId as remark.
                PageLog pl = new PageLog();
                pl.type = 2;
                pl.OriPage = "我要变强";
                pl.GoalPage = "角色选择";
                pl.remark = UiMgr.Self.uId;
                Logment.self.setPageGoto(pl);

                gameObject.SetActive(false);
                UiMgr.Self.roleSelectPanel.gameObject.SetActive(true);
                UiMgr.Self.roleSelectPanel.movePlayer.ShowRole(curPlayerI);
            }
        }

        void goWeaponUp(GameObject _listener, object _args, params object[] _params)
        {
            if (UiMgr.Self.GameWinPanelTF.gameObject.activeSelf)
            {
                StartCoroutine(StartGoBackCapter(goType.WeaponUp));
            }
            else
            {
                PageLog pl = new PageLog();
                pl.type = 2;
                pl.OriPage = "我要变强";
                pl.GoalPage = "武器选择";
                pl.remark = UiMgr.Self.uId;
                Logment.self.setPageGoto(pl);
                gameObject.SetActive(false);
                UiMgr.Self.weaponSelectPanel.gameObject.SetActive(true);
                UiMgr.Self.weaponSelectPanel.moveWeapon.ShowWeapon(Data.self._savePlayers[Data.self.curPlayerI].weaponI);
            }
        }

        int HaveBuyAnyWeapon()
        {
            curPlayerI = Data.self.curPlayerI;
            for (int i = 3; i > 0; i--)
            {
                if (Data.self._savePlayers[curPlayerI].saveWeapons[Data.self._savePlayers[curPlayerI].weaponI].isHave)
                {
                    return i;
                }
            }
            return 0;
        }

        void goPetUp(GameObject _listener, object _args, params object[] _params)
        {
            if (UiMgr.Self.GameWinPanelTF.gameObject.activeSelf)
            {
                StartCoroutine(StartGoBackCapter(goType.petUp));
            }
            else
            {
                PageLog pl = new PageLog();
                pl.type = 2;
                pl.OriPage = "我要变强";
                pl.GoalPage = "宠物选择";
                pl.remark = UiMgr.Self.uId;
                Logment.self.setPageGoto(pl);
                gameObject.SetActive(false);
                UiMgr.Self.petSelectPanel.OpenPetSelectPanel();
                // A negative savePetI is clamped to 0 before the int cast.
                UiMgr.Self.petSelectPanel.midPetCtl.showAvatar(Data.self.savePetI<0?0:(int)Data.self.savePetI);
            }
        }

        /// <summary>
        /// Order matters: it flags game over and hides both pools, shows the load panel, and waits
        /// for StartLoadScene("Clear") to finish. Only then does it hide this panel and the win
        /// panel, open the chosen screen and restart the background clip. Unlike the direct path,
        /// it writes no PageLog and does not call ShowRole, ShowWeapon or OpenPetSelectPanel.
        /// </summary>
        IEnumerator StartGoBackCapter(goType gt)
        {
            Data.self.isGameOver = true;
            Data.self.objectPool.SetHideAll();
            Data.self.uiPool.SetHideAll();
            UiMgr.Self.loadPanel.gameObject.SetActive(true);
            Coroutine LoadCoroutine = StartCoroutine(UiMgr.Self.loadPanel.StartLoadScene("Clear"));
            // Yielding the Coroutine handle suspends until the scene load coroutine completes;
            // both run on this component.
            yield return LoadCoroutine;
            gameObject.SetActive(false);
            UiMgr.Self.GameWinPanelTF.gameObject.SetActive(false);
            switch (gt)
            {
                case goType.RoleUp:
                    UiMgr.Self.roleSelectPanel.gameObject.SetActive(true);
                    break;
                case goType.WeaponUp:
                    UiMgr.Self.weaponSelectPanel.gameObject.SetActive(true);
                    break;
                case goType.petUp:
                    UiMgr.Self.petSelectPanel.gameObject.SetActive(true);
                    break;
                default:
                    break;
            }
            Data.self.SetPlayBgAC(UiMgr.Self.uiBgAudioClip);
        }

        void closeStrongTF(GameObject _listener, object _args, params object[] _params)
        {
            gameObject.SetActive(false);
        }
    }

}
