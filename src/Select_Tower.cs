using UnityEngine;

//This script allows the selecting of each tower and prompts a ui 
//this script simply accesses the tower controller script.
public class Select_Tower : MonoBehaviour {
	public GameObject Controller;

	void Start () {
		Controller = GameObject.Find("Sell");

	}
	//When this prompt is called the control script is aquired
	//and the current tower is called to determine which tower has been clicked on 
	void OnMouseDown()
	{
		Controller.GetComponent<TowerControls>().CurrentTower=gameObject;
		// The sell reference is the initial cost, not any later value, so upgrades do not change
		// the refund.
		Controller.GetComponent<TowerControls>().CurrentPrice=gameObject.GetComponent<Price>().intialcost;
	}
}
