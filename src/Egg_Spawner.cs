using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

//This script allows for the player to set up waves of enemies, by setting the game objects with what they want for waves
//Do note: Index of enemy types corresponds to the index of the enemy numbers per type
//Ex: Skeleton, Orc, Goblin, MagicGolem, is represented as 24, 18, 16, 6
//As a result, there'll be 24 skeletons, 18 orcs, 16 goblins, and 6 magicgolems 


//This is the Public Variable that will be adjusted depending on the levels
[Serializable]
public class Wave {
	public string name;
	public List <GameObject> EnemyTypes;
	/// <summary>
	/// Must have an entry for each EnemyTypes entry at the same index, or the spawn loops index
	/// past its end.
	/// </summary>
	public List <float> NumberPerType;
	public float spawndelay;

}


public class Egg_Spawner : MonoBehaviour 
{
	public Wave wave;
	public Transform spawnpoint;
	public int currencheckpoint;


	void Start ()
	{

		StartCoroutine (Wavespawn ());

	}


	IEnumerator Wavespawn () 
	{
		// An empty EnemyTypes list never reaches the Destroy call below, so the spawner object
		// stays.
		for (int i = 0; i < wave.EnemyTypes.Count; i++) 
		{
			for(int j = 0 ; j < wave.NumberPerType[i]; j++) 
			{
				GameObject clone = Instantiate (wave.EnemyTypes[i],spawnpoint.position, Quaternion.identity) as GameObject;
				// Offspring start at the parent's current checkpoint instead of the start of the
				// route.
				clone.GetComponent<Enemy>().currentcheck = currencheckpoint;
				clone.GetComponent<Enemy>().WavespawnSystem = GameObject.Find("Enemy_Spawner").GetComponent<InfiniteSpawner>();
				clone.GetComponent<Enemy>().WavespawnSystem.Spiders.Add(clone);
				yield return new WaitForSeconds (wave.spawndelay);
				//If statement determines if its the end of the wave or not
				if(i == wave.EnemyTypes.Count - 1 && j == wave.NumberPerType[i] - 1 )
				Destroy(this.gameObject);
			}
		}

	}

}
