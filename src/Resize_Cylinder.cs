/*
 * Shows only the areas entry at index tower_builder.Active_Tower and hides the others each frame.
 * An index outside the array hides every entry.
 */
using UnityEngine;

public class Resize_Cylinder : MonoBehaviour 
{
	public Vector3 Cylinder_Size;
	public Tower_Builder tower_builder;
	public GameObject[] areas;
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Toggle ();
	}

	void Toggle () 
	{
		for (int i = 0; i < areas.Length; i++) {
			if (i != tower_builder.Active_Tower) {
				areas [i].gameObject.SetActive (false);
			} else {
				areas [i].gameObject.SetActive (true);
			}
		}
	}
}
