/// <summary>
/// Asks whether to unlock the car and raises the Yes or No event, when it has handlers, in the
/// frame that button fires; it never hides itself.
/// </summary>
public class UnlockCarDialog : Dialog {

	public event System.Action UnlockCar_Yes_OnClick;
	public event System.Action UnlockCar_No_OnClick;

	public void OnGUI() {
		DrawBox("Unlock this car?");
		if(DrawButton(320, "Yes")) {
			if(UnlockCar_Yes_OnClick != null)
				UnlockCar_Yes_OnClick();
		}
		if(DrawButton(500, "No")) {
			if(UnlockCar_No_OnClick != null)
				UnlockCar_No_OnClick();
		}
	}
}
