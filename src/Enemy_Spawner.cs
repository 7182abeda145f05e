using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

/*This is the Wave Spawner started by a jungle of arrays.

 * Before reading the code and doing anythign with it, it would be in your best interest to go down this thought process when manipulating the values, components (ArrayHolder and Waypoints in General) and scripting.
 * Lesson 1: It's Per Dimension (out of 3). Think of travelling one unit per dimension. When I say 0.1 speed, it's 0.1 unit per dimension
 * Lesson 2: C# Programming does not mean the Library called UnityEngine is deactivated. You can still use the Object Based Components of the Library as alongside C#.
 * Lesson 3: Coordinates are reversed. Moving in the X axis away from the origin is negative, and Y is positive. Investigate with Debug Log and a visual. It's like 180 degrees around.
 * Lesson 4: Every wave uses the same way points, it's the conditions and enemies that differ.
 * 
 * 
 * Use this functions to determine the spawner of the enemies.
 * Make waypoints through Orientation Tabs
 * Position is the vector distance from origin
 */

//This script allows you to determine which waves you want and how many sets of enemies the game will have. 


public class Enemy_Spawner : MonoBehaviour 
{
	public GameObject[] FinalWave;
	public float Time_Between_Waves;
	public Wave[] Waves;
	public Transform spawnpoint;
	public int currentwave = 0;
	public GameObject finalenemy;
	public bool finalenemycheck;
	public float timer;
	public Text TimerText;
	public float wavereward;
	public float wavemultiplier;
	public TextEditor UGUI;


	void Start ()
	{
		StartCoroutine (Wavespawn (0));
		TimerText = GameObject.Find ("TimerText").GetComponent<Text> ();
		UGUI = GameObject.Find ("GameMaster").GetComponent<TextEditor>();
	}

	void Update () 
	{
		// finalenemycheck is only ever set to false, so this also runs before the last wave
		// starts. With no "Enemy" tagged objects at that time, the next scene loads at once.
		if (!finalenemycheck && finalenemy == null)
		{
			FinalWave = GameObject.FindGameObjectsWithTag ("Enemy");
			if (FinalWave.Length == 0)
			{
				Application.LoadLevel (Application.loadedLevel + 1);
			}
		}
	}

	//Instead of the enemy respawning from within the enemy, I figured it would be easier to do it as an IEnumerator within this script


	IEnumerator Wavespawn (int wave) 
	{

		//Does the gold timer sys
		timer = Time_Between_Waves;
		// Counts down in whole seconds; a fractional Time_Between_Waves rounds the loop up to the
		// next whole second.
		for (int t = 0; t < Time_Between_Waves; t++) 
		{
			yield return new WaitForSeconds (1);
			timer -= 1;
			TimerText.text = "" + timer;

		}

		for (int i = 0; i < Waves[wave].EnemyTypes.Count; i++) 
		{
			for(int j = 0 ; j < Waves[wave].NumberPerType[i]; j++) 
			{
				GameObject Clone = Instantiate (Waves[wave].EnemyTypes[i],spawnpoint.position, Quaternion.identity) as GameObject;
				Clone.GetComponent<Enemy>().WavespawnSystem = GetComponent<InfiniteSpawner>();
				Clone.GetComponent<Enemy>().WavespawnSystem.Spiders.Add(Clone);
				yield return new WaitForSeconds (Waves[wave].spawndelay);

				//If statement determines if its the end of the wave or not
				if(i == Waves[wave].EnemyTypes.Count - 1 && j == Waves[wave].NumberPerType[i] - 1 )
				{
					//Otherwise, keep respawning

					currentwave += 1;
					// At wave 3 with multiplier 10 and reward 5, this pays 3*10 + 3*5 = 45.
					this.UGUI.moneyValue += currentwave * wavemultiplier + currentwave * wavereward;
					Debug.Log ("Wave " + currentwave + " has just spawned in.");
					if (wave < Waves.Length - 1) 
					{
						//basically sets to the next wave
						StartCoroutine (Wavespawn (wave + 1));
					} else {
						// The last clone of the final wave is stored, so Update waits for it and
						// every tagged enemy to be gone.
						finalenemy = Clone;
						finalenemycheck = false;
					}
				}
			}
		}
	}
}
