/*
 * Shop button for the saveWeaponBag bag. A click opens WGPanel with isPopOther false unless the
 * bag is owned. Once it is owned, Update shows Buied in the mall center and hides the button
 * anywhere else.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class WGBtn : MonoBehaviour {
    public GameObject Buied;
	void Awake() {
		EventTriggerListener.Get(gameObject).SetEventHandle(EnumTouchEventType.OnClick, OpenWGPanel);
	}

    
    void OnEnable()
    {
        // Owning all five weapons that WGPanel.DataProcess grants counts as owning the bag, so the
        // flag is set and saved.
        if (!Data.self.saveWeaponBag && CheckBuyAllWeapons())
        {
            Data.self.saveWeaponBag = true;
            Data.self.SetSaveData();
            return;
        }
    }
    void Update()
    {
        if (Data.self.saveWeaponBag||CheckBuyAllWeapons()) {
            if (UiMgr.Self.mallCenter.gameObject.activeSelf) {
                if (Buied&&!Buied.activeSelf) {
                    Buied.SetActive(true);
                    
                }
            } else {
                this.gameObject.SetActive(false);
            }
        } else {
            if (Buied&&Buied.activeSelf) {
                Buied.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Checks the same five player and weapon slots that WGPanel.DataProcess unlocks.
    /// </summary>
    bool CheckBuyAllWeapons() {
        if (Data.self._savePlayers[0].saveWeapons[2].isHave &&
            Data.self._savePlayers[1].saveWeapons[1].isHave &&
            Data.self._savePlayers[1].saveWeapons[2].isHave &&
            Data.self._savePlayers[2].saveWeapons[1].isHave &&
            Data.self._savePlayers[2].saveWeapons[2].isHave) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ignores clicks once the bag is owned.
    /// </summary>
    void OpenWGPanel(GameObject _listener, object _args, params object[] _params) {
        if (Data.self.saveWeaponBag) return;
        UiMgr.Self.wgPanel.OpenPanel(false);
    }
}
