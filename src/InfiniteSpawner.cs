using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;


[Serializable]
public class EnemySet 
{
	public string name;
	public GameObject EnemyType;
	public int MinEnemies;
	public float MinLevel;
	public float LevelModifier;
}

//Uses the Classes Wave and EnemySet;
public class InfiniteSpawner : MonoBehaviour 
{
	//this is where the enemies are referenced to create the waves
	public EnemySet[] Enemies;
	//same as egg_Spawner
	public Transform Spawnpoint;
	//Adds to the wave strength. This is multipled by the user set development values to alter the game a little.
	public float DifficultyModifier;
	public List <Wave> Waves;
	public List <GameObject> Spiders;
	//setting and storing current wave of enemies
	public int currentwave = 1;
	//Spawn speeds of enemies
	public float maxSpawnDelay;
	//cache timer, to allow for the desired timer to be seen in the UI when wave is waiting to spawn
	private float currenttime;
	public float timeBetweenWaves;
	public float WaveGift;
	public Text TimerText;
	public TextEditor Gamemaster;
	public bool WaveActive;
	public Text WaveText;

	void Start () 
	{
		DifficultyModifier = GameObject.Find ("GameController").GetComponent<Settings> ().Difficulty;

		//First Waves
		Waves.Add (CraftWave ());
		
		//Countdown before wave is released
		currenttime = timeBetweenWaves;
		StartCoroutine (Timer ());

		//Text Objects for the Timer
		TimerText = GameObject.Find ("TimerText").GetComponent<Text> ();
		WaveText = GameObject.Find ("WaveText").GetComponent<Text> ();
		Gamemaster = GameObject.Find ("GameMaster").GetComponent<TextEditor> ();
	}
		

	//Spiders is the list of enemies for the tower to reference, if the enemy is destroyed, it is taken out of the list so that it cannot be targetet; 
	//in order to ensure no errors
	IEnumerator SpawnWave (Wave CurrentWave) 
	{
		//used as reference for the numbner of enemies
		int counter = 0;

		//Cycles 
		foreach (GameObject Enemytype in CurrentWave.EnemyTypes) 
		{
			// NumberPerType is indexed in step with EnemyTypes by counter.
			for(int i = 0 ; i < CurrentWave.NumberPerType[counter]; i++) 
			{
				GameObject Clone;

				Clone = Instantiate (Enemytype,Spawnpoint.position, Spawnpoint.rotation) as GameObject;
				Spiders.Add(Clone);
				Clone.GetComponent<Enemy>().WavespawnSystem = this;

				yield return new WaitForSeconds (CurrentWave.spawndelay);
			}

			counter++;
		}
			// WaveActive is set only after the last spawn, so the reward branch in Update cannot
			// fire mid-spawn.
			currentwave += 1;
			WaveActive = true;
	}


	void Update ()
	{
		//clears the text, this is the timer
		TimerText.text = "" + currenttime;
		WaveText.text = "" + currentwave;

		//Spawn Sys for Wave, and when to allow the next wave to spawn
		if (Spiders.Count == 0 && currenttime == 0) {
			// Crafts at most one wave per frame until there are enough; the next frame spawns
			// Waves[currentwave-1].
			if (Waves.Count < currentwave) 
			{
				Waves.Add (CraftWave ());
			} 
			else 
			{
				currenttime = timeBetweenWaves;
				StartCoroutine (SpawnWave (Waves [currentwave-1]));
			}
		} else if (Spiders.Count == 0 && WaveActive) {
			// currentwave / 35 is integer division, so the bonus factor steps up only every 35
			// waves.
			Gamemaster.moneyValue += WaveGift * (1.0f + (currentwave / 35 ) * DifficultyModifier);
			StartCoroutine (Timer ());
			WaveActive = false;
		}
	}

	IEnumerator Timer () 
	{
		//Counts down time every second
		yield return new WaitForSeconds (1);
		// The countdown restarts itself each second and stops at zero or once enemies exist.
		if (currenttime > 0 && Spiders.Count == 0) {
			currenttime -= 1;
			StartCoroutine (Timer ());
		}
	}

	//Creates Wave Sets based on the Enemies and the Number that is Chosen
	Wave CraftWave () 
	{
		//new empty wave with lists
		Wave NextWave = new Wave();
		NextWave.EnemyTypes = new List<GameObject>();
		NextWave.NumberPerType = new List <float>();

		//goes for each enemy that the player has selected, and creates enemies based on the smart algorhytm below
		foreach (EnemySet enemyset in Enemies) 
		{
			// Sets whose MinLevel is above the current wave are left out of this wave.
			if(currentwave >= enemyset.MinLevel)
			{
				//Adds per set in array of enemies, fills the minimum number of enemies with the corresponding amounnt
				NextWave.EnemyTypes.Add (enemyset.EnemyType);

				//The Smart Algorhytm, in the Floor, is used to for me to not to round down this algorhytm, starting at 1 is to prevent zero
				NextWave.NumberPerType.Add (Mathf.Floor(1 + enemyset.MinEnemies * ((1 + currentwave / 10) * DifficultyModifier / 2.0f * UnityEngine.Random.Range(0.5f,1.5f)) ));
			
				//Spawn delay from the max spawn delay and the current wave, scaled by the difficulty
				NextWave.spawndelay = 0.5f + (maxSpawnDelay + (currentwave / 10) )/ DifficultyModifier;
			}

		}

		return NextWave;
	}
}
