/*
 * Shop button for the saveXiaoguoBag bag. A click opens XGPanel with isPopOther false unless the
 * flag is set. After that, Update shows Buied in the mall center and hides the button on other
 * screens.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class XGBtn : MonoBehaviour {
    public GameObject Buied;
	void Awake () {
		EventTriggerListener.Get(this.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OpenXGPanel);
	}
    void Update()
    {
        if (Data.self.saveXiaoguoBag) {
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

    void OpenXGPanel(GameObject _listener, object _args, params object[] _params) {
        if (Data.self.saveXiaoguoBag) return;
        
        UiMgr.Self.xgPanel.OpenPanel(false);
    }
}
