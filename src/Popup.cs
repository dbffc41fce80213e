/*
 * Builds popups from a shared template: CreatePopup clones it under the UI root, fills the message
 * and button labels, and wires each button to run its optional callback, then destroy the popup.
 * An empty right label leaves one centred button, and a nonzero lifetime presses the left button
 * on timeout.
 */
using Events = UnityEngine.Events;
using System.Collections;
using UnityUI = UnityEngine.UI;
using UnityEngine;

public class Popup : MonoBehaviour {
	public delegate void popupButtonDelegate ();

	public RectTransform background;
	public RectTransform panel;
	public UnityUI.Text textMain;
	public UnityUI.Text textLeft;
	public UnityUI.Text textRight;
	public UnityUI.Button buttonLeft;
	public UnityUI.Button buttonRight;

	public static GameObject Template { get { return UI.Instance.popupTemplate; } }

	public static Popup CreatePopup (
		string mainText,
		string leftText, popupButtonDelegate leftEvent = null,
		string rightText = "", popupButtonDelegate rightEvent = null,
		float lifetime = 0f) {

		// Children are found by name, so the template needs PopupBackground holding Text,
		// LeftButton and RightButton.
		var popup = Instantiate (Template, UI.Instance.transform);
		var background = popup.transform.Find ("PopupBackground");
		var left = background.Find ("LeftButton").GetComponent<UnityUI.Button> ();
		var right = background.Find ("RightButton").GetComponent<UnityUI.Button> ();
		background.Find ("Text").GetComponent<UnityUI.Text> ().text = mainText;
		left.GetComponentInChildren<UnityUI.Text> ().text = leftText;
		right.GetComponentInChildren<UnityUI.Text> ().text = rightText;

		left.onClick.AddListener (() => {
			if (leftEvent != null) leftEvent ();
		});

		if (rightEvent != null) {
			right.onClick.AddListener (() => {
				rightEvent ();
			});
		}

		// Added after the callback listener, so the callback runs first.
		left.onClick.AddListener (() => {
			Destroy (popup);
		});

		right.onClick.AddListener (() => {
			Destroy (popup);
		});

		// The left button moves to x = 0 and keeps its height.
		if (rightText == string.Empty) {
			left.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f,
				left.GetComponent<RectTransform> ().anchoredPosition.y
			);
			Destroy (right.gameObject);
		}

		if (lifetime != 0) {
			popup.GetComponent<Popup>().StartCoroutine (popup.GetComponent<Popup> ().DestroyPopup (lifetime));
		}

		return popup.GetComponent<Popup>();
	}

	/// <summary>
	/// A lifetime of 2 at 60 fps ends after about 120 frames, while a negative lifetime fires at
	/// once.
	/// </summary>
	IEnumerator DestroyPopup (float lifetime) {
		while ((lifetime -= Time.deltaTime) > 0) { yield return null; }
		buttonLeft.onClick.Invoke();
		Destroy (gameObject);
	}
}
