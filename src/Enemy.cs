using UnityEngine;
using System.Collections;

/*Enemy Components
 * I originally had the code designed Checkpoint by Checkpoint but I got confused in some parts.
 * The Resulting Code though, was a lot more simple and actually made sense considering the connection between the start and the end.
 * Basically, the strength of every enemy is determined here.
 * In here, you determine the Strength of the Enemy (HP), its speed (its how far it moves every unit of time, think Dash Unit Per second),
 * And its damage upon reaching the end.


 */



public class Enemy : MonoBehaviour 
{
	
	[Range(0,50)]
	public float hp;
	public float speed;
	public float curr_speed;
	public float speed_regen_rate;
	public float damage;

	public InfiniteSpawner WavespawnSystem;

	public GameObject[] checkpoints;
	public int currentcheck = 0;
	public GameObject respawnpos;
	private float currenthp;
	public bool active;
	public float distance_to_continue;
	public GameObject TextEditor;
	public GameObject lives;
	public float prize;
	public int points;
	public bool Shielded;
	public GameObject shield;
	public bool Camo;
	public bool Spawner;
	public GameObject Spawn;
	public float spawnrate;
	public GameObject DeathEffect;

	void Start () 
	{
		//Modified by the difficulty of the level

		hp = hp + (hp * WavespawnSystem.DifficultyModifier * (WavespawnSystem.currentwave / (4.0f + 5.0f / WavespawnSystem.DifficultyModifier)));
		// Adds one damage only for every 100 of wave times difficulty.
		damage = damage + Mathf.Floor(0.01f * (WavespawnSystem.currentwave * WavespawnSystem.DifficultyModifier));
		// For example, prize 10 at difficulty 2 in wave 4 gives floor(10/1*1) = 10; at wave 0 the
		// prize is 0.
		prize = Mathf.Floor(prize / (WavespawnSystem.DifficultyModifier/2.0f) * (WavespawnSystem.currentwave * 0.25f) );
		// Points are 0 in wave 0.
		points = points * WavespawnSystem.currentwave;

		if(Shielded && shield != null)
		{
			// The prefab reference is replaced by the live instance, so OnDestroy removes that
			// instance.
			shield = Instantiate(shield) as GameObject;
			shield.GetComponent<Shield>().Target = this.gameObject;
			shield.GetComponent<Shield>().Shield_Power = shield.GetComponent<Shield>().Shield_Power * (WavespawnSystem.currentwave / (6.0f/(1.0f + WavespawnSystem.DifficultyModifier) ) );
		}

		//spawner sys
		if (Spawner) {
			// The chain never ends: each spawn restarts this with a higher count, and it stops
			// only when the enemy is destroyed.
			StartCoroutine (Spawning (0.0f));
		}


		//get the lives object
		lives = GameObject.Find ("Lives");

		//For the end goal, that it can actually calculate where the enemies should go upon spawnning
		checkpoints = GameObject.Find("Checkpoints").GetComponent<ArrayHolder>().checkpoints;

		// The GameMaster object must hold a TextEditor component; Update reads it every frame.
		this.TextEditor = GameObject.Find ("GameMaster");

		//This basically Caches the HP of the enemies, so the other enemies don't become harder
		currenthp = hp;
	}


	IEnumerator Spawning (float spawncount) 
	{
		// The interval grows with every spawn. At spawnrate 2, the third spawn waits a random 3 to
		// 9 seconds.
		float TruespawnRate = spawnrate * (spawncount + 1.0f);
		yield return new WaitForSeconds (Random.Range(TruespawnRate/2.0f, TruespawnRate * 1.5f));

		GameObject Clone;

		Clone = Instantiate (Spawn, this.transform.position, Quaternion.identity) as GameObject;

		//Determines way points of the offspring
		Clone.GetComponent<Egg_Spawner>().currencheckpoint = currentcheck;

		StartCoroutine (Spawning(spawncount + 1.0f));
	}

	void Update () 
	{
		//One of the Enemies
		if (active) 
		{
			if (curr_speed < speed) 
			{
				curr_speed += speed_regen_rate;
			}


			//Basically I had to reverse the library here, so clean up is here.
			if (currentcheck >= checkpoints.Length) {
				//HP is important so that the enemy doesn't get removed over and over again (as it stays for one frame in check 7)
				if(this.TextEditor.GetComponent<TextEditor>().healthValue >= 0 )
				{
					this.TextEditor.GetComponent<TextEditor>().healthValue -= damage;

					if (active) 
					{
						StartCoroutine (respawn ());
						active = false;
					}
				}
			} else {
				// Death is checked only while the route is not finished; damage taken on the final
				// stretch is read as a kill once it reaches zero.
				Vector3 distance_vector = this.transform.position - checkpoints[currentcheck].transform.position;
				float distancescalar = distance_vector.magnitude;

				//Per Enemy Death
				if (currenthp <= 0) 
				{
					this.TextEditor.GetComponent<TextEditor>().moneyValue += prize;
					this.TextEditor.GetComponent<TextEditor>().ScoreValue += points;

					if (active) 
					{
						StartCoroutine (respawn ());
						active = false;
					}
				} 
				else if (distancescalar < distance_to_continue)
				{
					currentcheck += 1;
				} else {
					move (currentcheck);
				}
			}
		}
	}

	void OnDestroy ()
	{
		// Keeps towers from targeting a destroyed enemy. WavespawnSystem must be set, or this
		// throws.
		WavespawnSystem.Spiders.Remove (this.gameObject);

		if (shield != null) {
			Destroy(shield.gameObject);
		}
	}

	IEnumerator respawn ()
	{
		Instantiate (DeathEffect, transform.position, transform.rotation);

		GetComponent<AudioSource> ().PlayOneShot (GetComponent<AudioSource> ().clip);
		// The object is destroyed only after the clip ends, so each enemy needs an AudioSource
		// with a clip.
		yield return new WaitForSeconds(GetComponent<AudioSource>().clip.length);
		Destroy (this.gameObject);
	}

	//Handles the Movement of the Enemies
	void move (int i)
	{
		transform.LookAt (checkpoints[i].transform.position);

		// Translate moves along local forward, which LookAt just aimed at the checkpoint.
		transform.Translate (Vector3.forward * curr_speed * Time.deltaTime);
	}

	//Triggers from Towers and bullets
	public void DamageTaken (float dmgtkn)
	{
		currenthp -= dmgtkn;
	}
}
