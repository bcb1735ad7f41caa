/*
 * A popup whose reward and back buttons both hide it and lead to Payment.self.InitOperator. The
 * reward path first adds 200 coins and saves. While enabled, the popup pushes a close action onto
 * UiMgr.Self.PanelAction, and disabling it pops the last entry.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace Start
{
public class OnLineBag : MonoBehaviour
{
	public GameObject getRewards;
	public GameObject back;
	// Use this for initialization
	void Awake ()
	{
		EventTriggerListener.Get (getRewards).SetEventHandle (EnumTouchEventType.OnClick, GetRewards);
		EventTriggerListener.Get (back).SetEventHandle (EnumTouchEventType.OnClick, Back);
	}

	void OnEnable ()
	{
		UiMgr.Self.PanelAction.Add (delegate {
			Back (gameObject, null);
		});
	}

	void OnDisable ()
	{
		if (UiMgr.Self.PanelAction.Count >= 1) {
			UiMgr.Self.PanelAction.RemoveAt (UiMgr.Self.PanelAction.Count - 1);
		}
	}

	void GetRewards (GameObject _listener, object _args, params object[] _params)
	{
		Data.self.saveCoin += 200;

		// The delayed InitOperator is hosted on UiMgr.Self, not on this popup, which deactivates a
		// few lines later.
		Payment.self.SetMobileNet ();
		Tool.SetCoroutine (UiMgr.Self, delegate {
			Payment.self.InitOperator ();
		}, 3);

		Data.self.SetSaveData ();
		gameObject.SetActive (false);
	}

	void Back (GameObject _listener, object _args, params object[] _params)
	{
		Payment.self.InitOperator ();
		gameObject.SetActive (false);
    }
}
}
