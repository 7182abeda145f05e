using UnityEngine;
using UnityEngine.UI;
using System.Collections;


/*
 * 1. Code determines how far the projectile goes (important for friction, or speed decrement)
 * 2. OnCollider Damage to Enemy
 * 3. Gives Off Explosive Field Projectile
 */



public class Lifespan : MonoBehaviour 
{
	//For lifespan code
	public float lifetime;
	public float dmg;
	public bool AOE;
	public bool Perma; // stays forever
	public string Effects;
	public float effect_strength; 
	public bool destroy;

	void OnEnable ()
	{
		// Perma bullets have no timeout. Every enable starts a new timer, and a recycled bullet
		// can still have an older timer running.
		if (!Perma) {
			StartCoroutine (Deactivate ());
		}
	}

	// Update is called once per frame
	void Update () 
	{

	}

	//So it can be activeted from the tower
	public void Trigger_Deactivate ()
	{
		if(this.gameObject.activeInHierarchy)
			StartCoroutine (Deactivate ());
	}

	IEnumerator Deactivate ()
	{
		yield return new WaitForSeconds (lifetime);
		if(destroy)
			Destroy (gameObject);
		else
			gameObject.SetActive (false);
	}

	void OnCollisionEnter (Collision other) 
	{
		if (other.collider.tag == "Enemy") 
		{
			//Does damage to the enemy. Look at its documentation
			other.collider.GetComponent<Enemy> ().DamageTaken (dmg);
			// Starts an extra timed deactivate, but the lines below end the bullet at once
			// anyway.
			Trigger_Deactivate();
			//If slow, to enemy slows (look at its documentation)
			//Mostly sniper
			if (Effects == "GigaSlow") {
				// effect_strength is a divisor: 2 halves the speed, and 0 makes it infinite.
				other.gameObject.GetComponent<Enemy> ().curr_speed = other.gameObject.GetComponent<Enemy> ().curr_speed / effect_strength;
			}
		}

		if (other.collider.tag == "Shield") 
		{
			other.collider.GetComponent<Shield>().Damage(dmg);
			Trigger_Deactivate();
		}

		//Turns off bullet system after Collision
		if(destroy)
			Destroy (gameObject);
		else
			gameObject.SetActive (false);
	}

	/// <summary>
	/// Runs every physics step while overlapping, so AOE damage and slow stack per step, not per
	/// second.
	/// </summary>
	void OnTriggerStay (Collider other) 
	{
		if (AOE) 
		{
			if (other.tag == "Enemy") 
			{
				other.GetComponent<Enemy> ().DamageTaken (dmg);
				if (Effects == "Slow") {
					other.GetComponent<Enemy> ().curr_speed = other.GetComponent<Enemy> ().curr_speed / effect_strength;
				} else if (Effects == "GigaSlow") {
					other.gameObject.GetComponent<Enemy> ().curr_speed = (other.gameObject.GetComponent<Enemy>().curr_speed / effect_strength) ;
					// The regen rate is only divided while the result stays above 0.05.
					if(other.gameObject.GetComponent<Enemy> ().speed_regen_rate / effect_strength > 0.05f)
					{
						other.gameObject.GetComponent<Enemy>().speed_regen_rate /= effect_strength;
					}
				}
			}

			if (other.tag == "Shield") 
			{
				other.GetComponent<Shield>().Damage(dmg);
			}

		}
	}
}
