/*
 * Shows one popup at a time from the Resources prefab "UI_PopupManager" and keeps the
 * UIPopupMessage found on its first child. ShowPopup replaces any open popup, ClosePopup tears it
 * down and resets the state, and CheckTouchButton passes touches on, returning 0 when no popup is
 * open.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour {
	private enum ButtonState {
		noTouchAny,
		touchYes,
		touchNo
	}

	UIPopupMessage	popupMsg;
	private bool		bPopup = false;
	GameObject			popupPrefab = null;

	private	bool	IsPopup
	{
		get { return bPopup; }
	}

	public	void	ShowPopup(int window, int button, int message, Vector3 pos)
	{
		// Each call creates a new popup instance. A popup that was still open is closed first.
		ClosePopup();
		popupPrefab = Resources.Load("UI_PopupManager") as GameObject;

		GameObject temp;
		temp = Instantiate(popupPrefab) as GameObject;
		popupMsg = temp.transform.GetChild(0).GetComponent<UIPopupMessage>();
		popupMsg.CreatePopup(window);
		popupMsg.PopupButton(button);
		popupMsg.PopupMessage(message, pos);
		
		bPopup = true;
	}

	public	void	ClosePopup()
	{
		if (popupMsg == null || bPopup == false)
		{
			return;
		}

		popupMsg.DestroyPopup();

		// The instantiated prefab root is the message's parent, so destroying it removes the whole
		// popup.
		Destroy(popupMsg.gameObject.transform.parent.gameObject);

		popupMsg = null;
		bPopup = false;
	}

	public int CheckTouchButton(Vector3 touchPos)
	{
		if (popupMsg == null || bPopup == false)
		{
			return 0;
		}

		return popupMsg.CheckButtonTouch(touchPos);
	}
}
