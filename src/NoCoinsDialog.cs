/// <summary>
/// Draws the no-coins box with Later and More coins buttons, and raises the matching event, when it
/// has handlers, in the frame that button fires.
/// </summary>
public class NoCoinsDialog : Dialog {

	public event System.Action NoCoins_Button_Later_OnClick;
	public event System.Action NoCoins_Button_Morecoins_OnClick;

	public void OnGUI() {
		DrawBox("No coins");
		if(DrawButton(320, "Later")) {
			if(NoCoins_Button_Later_OnClick != null)
				NoCoins_Button_Later_OnClick();
		}
		if(DrawButton(500, "More coins")) {
			if(NoCoins_Button_Morecoins_OnClick != null)
				NoCoins_Button_Morecoins_OnClick();
		}
	}
}
