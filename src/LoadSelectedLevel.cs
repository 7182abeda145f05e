using UnityEngine;

public class LoadSelectedLevel : MonoBehaviour 
{
	//Default Unity Level Index
	public int levelFloat;

	void Load ()
	 {
		// Loads by build index, not by scene name.
		Application.LoadLevel(levelFloat);
	}
}
