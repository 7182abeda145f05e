using UnityEngine;

public class DamageAdjuster : MonoBehaviour 
{
	public GameObject[] Objects_to_Adjust;
	public float DamageEffectiveness;
	public string Special_Upgrade_Name;  //for Speed, Cooldown, ect.
	public float EffectBoost; // boost for the effect


	//For Adjusting values of Objects
	public void AdjustDamage ()
	{

		foreach (GameObject obj in Objects_to_Adjust) 
		{
			//Aim & Shoot
			if(obj.GetComponent<Aim_and_Shoot>())
			obj.GetComponent<Aim_and_Shoot>().Damage += DamageEffectiveness;


			//Lifespan
			if(obj.GetComponent<Lifespan>())
			obj.GetComponent<Lifespan>().dmg += DamageEffectiveness;


			//Sniper Tower
			if(obj.GetComponent<Sniper_Tower>() )
			obj.GetComponent<Sniper_Tower>().Damage += DamageEffectiveness;
		}

	}


	/// <summary>
	/// Called once per upgrade; each call adds EffectBoost again, so repeated upgrades stack
	/// linearly.
	/// </summary>
	public void AdjustEffect ()
	{
		//For Adjusting Rate of Fire (FireDelay)
		foreach (GameObject obj in Objects_to_Adjust) 
		{
			//Aim & Shoot
			if(obj.GetComponent<Aim_and_Shoot>())
				obj.GetComponent<Aim_and_Shoot>().fire_delay -= EffectBoost;


			//Lifespan
			if (obj.GetComponent<Lifespan> ()) {
				// With any other name the boost widens the trigger radius instead, so the Lifespan
				// object must carry a SphereCollider.
				if(Special_Upgrade_Name == "Slow")
				obj.GetComponent<Lifespan>().effect_strength += EffectBoost;
				else 
				obj.GetComponent<SphereCollider>().radius += EffectBoost;
			}

			//Sniper Tower
			if(obj.GetComponent<Sniper_Tower>() )
				obj.GetComponent<Sniper_Tower>().Damage += EffectBoost;
		}

	}
}
