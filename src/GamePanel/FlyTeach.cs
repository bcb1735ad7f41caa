/*
 * Pauses the game while enabled; a horizontal drag of at least 1.5 pixels from where the drag
 * began unpauses it and hides this object.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace GamePanel
{
	public class FlyTeach : MonoBehaviour
	{
	    private float LastMousePositionX;

		private void OnEnable()
		{
		    TimeScale.SetPause(true);
		}

		public void SetBeginDrag(BaseEventData baseEventData)
		{
		    LastMousePositionX = Input.mousePosition.x;
		}

		public void SetDrag(BaseEventData baseEventData)
		{
		    var d = Input.mousePosition.x - LastMousePositionX;
		    // Either direction counts: starting at x 100, reaching 101.5 or 98.5 dismisses.
		    if (d >= 1.5f || d <= -1.5f)
		    {
		        TimeScale.SetPause(false);
		        gameObject.SetActive(false);
            }
		}
	}
}
