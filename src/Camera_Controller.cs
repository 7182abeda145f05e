/*
 * Orbits the camera around room on horizontal input and zooms through the main camera's field of
 * view on vertical input.
 */
using UnityEngine;

public class Camera_Controller : MonoBehaviour 
{
	public float camera_speed;
	public float zoomspeed;
	public Transform room;

	void Update () 
	{
		//Horizontalmovement
		transform.RotateAround (room.position, Vector3.up, camera_speed * -Input.GetAxis ("Horizontal") );


		//Vertical Movement through Camera FOV
		if (Camera.main.fieldOfView + zoomspeed * -Input.GetAxis ("Vertical") > 20.0f  &&  Camera.main.fieldOfView + zoomspeed * -Input.GetAxis ("Vertical") < 90.0f) 
		{
			// Applied only when the result stays strictly between 20 and 90 degrees.
			Camera.main.fieldOfView += zoomspeed * -Input.GetAxis ("Vertical");
		}

	}
}
