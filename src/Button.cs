/*
 * Turns a sprite into a tap button. Each frame it tests the pointer against a rectangle centred on
 * the object's screen position and sized from the sprite through Utils.getX and Utils.getY. A
 * press inside shows texture2. Any release restores texture1, and a release inside also raises
 * TouchDown_Click_Event. All of this is skipped while MainMenuSceneScript.disableButtons is set.
 */
using UnityEngine;

public class Button : MonoBehaviour {

public Sprite texture1;
public Sprite texture2;

public event System.Action TouchDown_Click_Event;

private SpriteRenderer render;
private iTween.EaseType easeType;
// Use this for initialization
void Start () {
	
	Screen.orientation = ScreenOrientation.LandscapeRight;
	render = gameObject.GetComponent<SpriteRenderer>();

}

void Update () 
{
	if(!MainMenuSceneScript.disableButtons)
	{
		// Y is flipped because Input.mousePosition counts from the bottom, while createRect builds
		// its rectangle from the top edge.
		Vector2 fingerPos = new Vector2(Input.mousePosition.x , Screen.height - Input.mousePosition.y);
		if(Input.GetMouseButtonDown(0))
		{
			if(createRect().Contains(fingerPos))
			{	
				
				
				render.sprite =  texture2;
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			render.sprite = texture1;
			if(createRect().Contains(fingerPos))
			{
				if(TouchDown_Click_Event != null)
				{
					TouchDown_Click_Event();
				}
			}
		}
	}
}


private Rect createRect()
{
return new Rect(Camera.main.WorldToScreenPoint(transform.position).x - Utils.getX(render.sprite.rect.width)/2 , 
		Screen.height - Camera.main.WorldToScreenPoint(transform.position).y -Utils.getY(render.sprite.rect.height)/2 , 
		Utils.getX(render.sprite.rect.width) , 
		Utils.getY(render.sprite.rect.height));


}
}
