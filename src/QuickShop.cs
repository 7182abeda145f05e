/*
 * TowerPlacer is visible only while Enabled is true. The QuickShop button and Shop both change
 * Enabled.
 */
using UnityEngine;

public class QuickShop : MonoBehaviour 
{
	public bool Enabled;
	public GameObject TowerPlacer;

	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (Enabled)
            TowerPlacer.SetActive(true);
        else
            TowerPlacer.SetActive(false);
        
		// A press reaches TowerPlacer on the next frame.
		if (Input.GetButtonDown("QuickShop")) 
		{
            
			if (Enabled)
				Enabled = false;
			else
				Enabled = true;

            
		}

    }
}
