/*
 * Turns the object by rotation degrees each frame, optionally chosen at random.
 */
using UnityEngine;

public class Rotate : MonoBehaviour 
{
	public Vector3 rotation;
	public bool Randomize;

	void Start () 
	{
		// Integer Range excludes its maximum: x is -5 to 1.
		if(Randomize)
		rotation = new Vector3 (UnityEngine.Random.Range (-5,2) , UnityEngine.Random.Range (-5,5) ,UnityEngine.Random.Range (-5,5) );
	}

	// Update is called once per frame
	void Update () 
	{
		transform.Rotate (rotation);
	}
}
