/*
 * showUp picks the summon or the upgrade success text and activates the panel. The close button
 * and the action that OnEnable appends to UiMgr.Self.PanelAction both call Back, which only hides
 * the panel, and OnDisable removes that list's last entry again.
 */
using UnityEngine;
using UnityEngine.UI;

// 宠物召唤/升级成功提示
public class UpSuccessPanel : MonoBehaviour
{
    public Text tipText;
    public GameObject close;

    void Awake()
    {
        EventTriggerListener.Get(close).SetEventHandle(EnumTouchEventType.OnClick, Back);
    }

    void OnEnable()
    {
        UiMgr.Self.PanelAction.Add(() =>
        {
            Back(gameObject, null);
        });
    }

    void OnDisable()
    {
        if (UiMgr.Self.PanelAction.Count >= 1)
        {
            UiMgr.Self.PanelAction.RemoveAt(UiMgr.Self.PanelAction.Count - 1);
        }
    }

    public void showUp(bool isSummon)
    {
        tipText.text = isSummon ? "召唤成功" : "升级成功";
        gameObject.SetActive(true);
    }

    void Back(GameObject _listener, object _args, params object[] _params)
    {
        gameObject.SetActive(false);
    }
}
