/*
 * Makes a sprite act as a button. A press inside its on-screen rectangle swaps the sprite to
 * texture2. Any release restores texture1 and raises Touch_down_click if the release falls inside.
 * createRect projects the object's position through Camera.main and sizes the rectangle from the
 * sprite's pixel size passed through Utils.
 */
using UnityEngine;

public class Dailogesbutton : MonoBehaviour {

    public Sprite texture1;
    public Sprite texture2;
    SpriteRenderer render;
    public bool isShow = true;
    public event System.Action Touch_down_click;
    // Use this for initialization
    void Start()
    {
        render = gameObject.GetComponent<SpriteRenderer>();
    
    }

    // Update is called once per frame
    void Update()
    {
        // The y value is flipped so the mouse position matches the top-origin coordinates of
        // createRect.
        Vector2 mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);

        if (Input.GetMouseButtonDown(0))
        {

            if (createRect().Contains(mousePos))
            {
                render.sprite = texture2;
            }
            
        }
        else if (Input.GetMouseButtonUp(0))
        {
            render.sprite = texture1;
            if (createRect().Contains(mousePos))
            {
              
                if (Touch_down_click != null)
                    Touch_down_click();
            }
        }
    }
    Rect createRect()
    {
        return new Rect(Camera.main.WorldToScreenPoint(transform.position).x - Utils.getX(render.sprite.rect.width)/2, Screen.height - Camera.main.WorldToScreenPoint(transform.position).y  - Utils.getY(render.sprite.rect.height)/2, Utils.getX(render.sprite.rect.width), Utils.getY(render.sprite.rect.height));
     
    }
}
