/*
 * Runs the game at double time scale while FastForwarded is set, showing only the button that
 * switches back. Toggle flips the flag, and Update applies it.
 */
using UnityEngine;

public class FastForward : MonoBehaviour 
{
	public bool FastForwarded;
	public GameObject FastForwardButton;
	public GameObject PlayButton;


    void Start() 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		if (FastForwarded) {
			Time.timeScale = 2.0f;
			PlayButton.SetActive(true);
			FastForwardButton.SetActive(false);
		} else {
			Time.timeScale = 1.0f;
			PlayButton.SetActive(false);
			FastForwardButton.SetActive(true);		
		}
	}

	void Toggle ()
	{
		if (FastForwarded) {
			FastForwarded = false;
		} else {
			FastForwarded = true;
		}
	}
}
