public class NotEnoughCashDialog : Dialog {

	public event System.Action NoCash_Button_Ok_OnClick;

	public void OnGUI() {
		DrawBox("Not enough cash");
		if(DrawButton(410, "Ok")) {
			// The screen's handler gives its buttons back but hides only the no-coins dialog.
			Hide();
			if(NoCash_Button_Ok_OnClick != null)
				NoCash_Button_Ok_OnClick();
		}
	}
}
