/*
 * Pressing Jump once shows the particle effect and fades this renderer's material alpha by
 * dissapation_Value every frame. Burn then deactivates the object four seconds after the particle
 * duration ends.
 */
using UnityEngine;
using System.Collections;

public class BurnAway : MonoBehaviour 
{
	public GameObject particle;
	public bool isActive = false;
	public float dissapation_Value;

	void Update () 
	{
		//Only for Testing Purposes
		if (Input.GetButtonDown ("Jump") && isActive == false) 
		{
			isActive = true;
			particle.SetActive(true);

			StartCoroutine(Burn (particle.GetComponent<ParticleSystem>().duration + 4.0f));
		}


		if (isActive) 
		{
			// With dissapation_Value 0.01, alpha drops from 1 to 0 in 100 frames.
			float Alpha = this.gameObject.GetComponent<Renderer>().material.color.a - dissapation_Value;
			Color color = this.gameObject.GetComponent<Renderer>().material.color;
			this.gameObject.GetComponent<Renderer>().material.SetColor("_Color", new Color(color.r, color.g, color.b,Alpha) );
		}
	}
	IEnumerator Burn (float timer) 
	{
		yield return new WaitForSeconds(timer);
		gameObject.SetActive(false);
	}
}
