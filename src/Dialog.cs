using UnityEngine;

// The shared part of the car selection's dialogs: whether one is shown, its box and its buttons.
public class Dialog {

	public bool isShown;

	public void Show() {
		isShown = true;
	}

	public void Hide() {
		isShown = false;
	}

	protected void DrawBox(string text) {
		GUI.Box(new Rect(Utils.getX(280), Utils.getY(200), Utils.getX(400), Utils.getY(240)), "");
		GUI.Label(new Rect(Utils.getX(320), Utils.getY(240), Utils.getX(320), Utils.getY(60)), text);
	}

	protected bool DrawButton(float x, string text) {
		return GUI.Button(new Rect(Utils.getX(x), Utils.getY(340), Utils.getX(140), Utils.getY(60)), text);
	}
}
