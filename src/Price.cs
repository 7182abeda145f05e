using UnityEngine;

//This section is for the vital information of the certain constructor
public class Price : MonoBehaviour 
{
	public float intialcost;
	public float cost;
	public float level;
	public float maxlevel;
	public GameObject MaxTower;
	public Vector3 adjustments;
	public float TowerMultiplier;

	// Update is called once per frame
	void Update () 
	{
		// For example, cost 100 at level 1 gives 100 + 2*50 = 200.
		intialcost = cost + (level + 1) * (cost / 2);

		// At max level the tower is replaced by MaxTower, offset by adjustments.
		if (level >= maxlevel) 
		{
			Instantiate(MaxTower, this.transform.position + adjustments, this.transform.rotation);
			Destroy (this.gameObject);
		}
	}
}
