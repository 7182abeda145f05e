using UnityEngine;

public class Shield : MonoBehaviour 
{
	public GameObject Target;
	public float Shield_Power;
	//Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Target must outlive the shield; Enemy.OnDestroy destroys it.
		transform.position = Target.transform.position;
	}

	public void Damage (float value) 
	{
		// A hit equal to or larger than the remaining power destroys the shield.
		if ( (Shield_Power - value) > 0) {
			Shield_Power -= value;
		} else {
			Destroy(this.gameObject);
		}
	}
}
