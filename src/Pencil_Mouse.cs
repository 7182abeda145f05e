/*
 * Draws the pencil texture centred on the mouse pointer in every GUI pass.
 */
using UnityEngine;

public class Pencil_Mouse : MonoBehaviour 
{
	public Texture2D pencil;
	public Vector3 mouse_pos;

	void Start () 
	{
	}

	void OnGUI ()
	{
		mouse_pos = Input.mousePosition;
		// Event.current.mousePosition uses GUI coordinates, with y downward.
		GUI.DrawTexture(new Rect(Event.current.mousePosition.x - pencil.width / 2, Event.current.mousePosition.y - pencil.height / 2,
			pencil.width, pencil.height), pencil);
	}
}
