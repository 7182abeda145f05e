using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Aim_and_Shoot : MonoBehaviour 
{

	public GameObject Targets;
	public GameObject bullet;
	public List<GameObject> Projectiles;
	public GameObject[] Cannons;
	public float fire_delay;
	public float shotspeed;
    public int ammobase;
	public bool Statis_tower;
	public float Target_Modifier;
	public float Damage;
	public float range;
	public float distance;
	public InfiniteSpawner Enemyspawner;



	/// <summary>
	/// The bullet pool holds ammobase clones per cannon, all parented to the cannon's parent;
	/// fire() later scans that parent's children for an inactive one.
	/// </summary>
	void Start () 
	{
		//Tower Effecter
		Enemyspawner = GameObject.Find("Enemy_Spawner").GetComponent<InfiniteSpawner> ();


		foreach (GameObject cannon in Cannons) 
		{
            //Sets up a cache of Bullets
            for (int i = 0; i < ammobase; i++) 
			{

				//if statement determines if bullets are static projectiles or not
				if (Statis_tower) {
				// Static projectiles are pooled with no rotation.
				GameObject clone;
				//Uses the position and roation of the base, which rotates freely
				clone = Instantiate (bullet, this.transform.position, Quaternion.identity) as GameObject;
				clone.SetActive (false);
				clone.transform.parent = cannon.transform.parent;
				Projectiles.Add (clone);
				} 
				else {
				GameObject clone;
				// Moving bullets start with the cannon's rotation, though fire() resets it on each
				// shot.
				clone = Instantiate (bullet, this.transform.position, cannon.transform.rotation) as GameObject;
				clone.SetActive (false);
				clone.transform.parent = cannon.transform.parent;
				Projectiles.Add (clone);
				}
			}
		}

		StartCoroutine (Shoot ());
	}

	void Update () 
	{
		if(!Statis_tower)
		{
			if (Targets != null) 
			{
				//this extends the Aim_distance based on enemy speed, the faster the enemy, the more ahead that the aim is placed
				Target_Modifier = Targets.GetComponent<Enemy>().curr_speed - 2.0f;
				foreach (GameObject cannon in Cannons) {
					cannon.transform.LookAt (Targets.transform.position + Targets.transform.forward * Target_Modifier);
				}
			}
		}

		// Each enemy in range that is not Camo replaces the target, so the last qualifying one in
		// Spiders wins. With none in range, there is no target.
		Targets = null;
		foreach (GameObject spider in Enemyspawner.Spiders) 
		{
			Vector3 distance_vector = spider.transform.position - this.transform.position;
			distance = distance_vector.magnitude;
				if (distance <= range) 
				{
				if(!spider.GetComponent<Enemy>().Camo)
					Targets = spider;
				}
		}
	}

	//Finds inactive bullets in the Cannon sections and fires them at the right angle, inactive only if in range
	void fire () 
	{
		foreach (GameObject cannon in Cannons)
		{
			// Every child of the cannon's parent is scanned, so a non-bullet child needs Lifespan
			// and Rigidbody or the lines below throw.
			for (int i = 0; i < cannon.transform.parent.childCount; i++) 
			{
					if (cannon.transform.parent.GetChild (i).gameObject.activeInHierarchy == false)
					{
						cannon.transform.parent.GetChild (i).gameObject.SetActive (true);
						cannon.transform.parent.GetChild (i).gameObject.GetComponent<Lifespan> ().dmg = Damage;
						cannon.transform.parent.GetChild (i).gameObject.transform.position = cannon.transform.position + cannon.transform.forward;
						cannon.transform.parent.GetChild (i).gameObject.transform.rotation = cannon.transform.rotation;
						cannon.transform.parent.GetChild (i).gameObject.GetComponent<Rigidbody> ().velocity = cannon.transform.forward * shotspeed;
						// One bullet per cannon per call; if all of them are active, that cannon
						// skips this shot.
						break;
					}
			}
		}
	}

	/// <summary>
	/// Re-runs itself each frame with no target; with a target it fires, then waits fire_delay. A
	/// fire_delay at or below zero from upgrades leaves only the one-frame wait.
	/// </summary>
	IEnumerator Shoot () 
	{
        //Timer of Shooting Modified based on the Cannon used
        //(the speed is in the bullet file)

       	if (Targets != null) 
		{
				fire ();
				yield return new WaitForSeconds (fire_delay);
		}
		yield return new WaitForSeconds (0.0f);
		StartCoroutine (Shoot ());
	}
}
