/*
 * Shop button for the saveXiangchengBag bag. A click opens XCPanel with isPopOther false unless
 * the flag is set. After that, Update shows Buied in the mall center and hides the button
 * elsewhere.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class XCBtn : MonoBehaviour {
    public GameObject Buied;
	void Awake () {
		EventTriggerListener.Get(this.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OpenXCPanel);
	}
    void Update()
    {
        if (Data.self.saveXiangchengBag) {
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

    void OpenXCPanel(GameObject _listener, object _args, params object[] _params) {
        if (Data.self.saveXiangchengBag) return;
        UiMgr.Self.xcPanel.OpenPanel(false);
    }
}
