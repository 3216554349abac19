/// <summary>
/// Draws only the not-enough-coins box, with no buttons and no events.
/// </summary>
public class NotEnoughCoinsDialog : Dialog {

	public void OnGUI() {
		DrawBox("Not enough coins");
	}
}
