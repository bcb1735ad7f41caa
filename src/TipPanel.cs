/*
 * Shows a one-button notice. SetTip fills the text and activates the panel. Clicking the sure
 * object, or running the entry added to UiMgr.Self.PanelAction, closes it by deactivating.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipPanel : MonoBehaviour {
    public Text tipText;

    public GameObject sure;

    private void Awake()
    {
        EventTriggerListener.Get(sure).SetEventHandle(EnumTouchEventType.OnClick, closeTip);
    }

    void OnEnable()
    {
        UiMgr.Self.PanelAction.Add(() =>
        {
            closeTip(gameObject, null);
        });
    }

    void OnDisable()
    {
        // This follows the same last-in removal as TipMessage, so the entry removed belongs to
        // this panel only when panels close in reverse order.
        if (UiMgr.Self.PanelAction.Count >= 1)
        {
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }
    }

    public void SetTip(string tipStr)
    {
        tipText.text = tipStr;
        gameObject.SetActive(true);
    }

    private void closeTip(GameObject _listener, object _args, params object[] _params)
    {
        gameObject.SetActive(false);
    }
}
