using UnityEngine;

//This script creates towers to protect your two objectives base and bridge
//From the invading army of spiders and turrets.
//This is specifically used In combination with Select tower and its related sceipts
//While Currency doesnt take the money from the global ui script directly
//It instead imports it from the global ui script.
//It selects a tower using the array of towers
// the way it takes its transform is through the method of raycasting out as thats the most efficent way
//To find a clear space to build a tower
public class Tower_Builder : MonoBehaviour {
	public GameObject[] Towers;
	public int Active_Tower;
	public Material Placement_Shader;
	public float Currency;
	public float missingMoney;
	public Color Tgreen;
	public Color Tred;
	public float Sensitivity;
	public GameObject Tracker;
	/// <summary>
	/// Static, so the last Tower_Builder to run Start sets the shared reference.
	/// </summary>
	public static TextEditor UGUI;
	public float rotAttempt;
	//This sets the active tower value to 0 which will be the first in the array.
	//It also finds the global UI script to grab for our currency.
	void Start () {
		Active_Tower = 0;
		UGUI = GameObject.Find ("GameMaster").GetComponent<TextEditor> ();
	}
	//It Cycles between the number of towers by one each button press
	//It has an if statement to reset to the first tower when
	//The button is pressed as your cycling through a list.
	public void IncrementTower()
	{
		// Wraps back to the first tower after the last one.
		if(Active_Tower < Towers.Length - 1)
		{
			Active_Tower ++;}
		else {
			Active_Tower = 0;
		}
	}
	//Each Frame we get the money from the UI control script	
	//We get a user input and RaycastHit to find our raycast from
	//Whaterver ovject we are looking at to a location
	// we then use the position of this location to find our raycast
	//We focus on the nested if statements for instantiate our tower
	//When we press happens saying that it must be tagged "floor"
	//then when our raycast hits we can then instantiate.

	void Update () {
		// Currency is a copy of the money taken this frame, while spending writes to
		// UGUI.moneyValue directly.
		Currency = UGUI.moneyValue;
		if (Input.GetButtonDown ("Cycle")) {
			IncrementTower();
		}
		// Swaps the ghost mesh each frame so it matches the selected tower.
		GetComponent<MeshFilter>().mesh = Towers[Active_Tower].GetComponent<MeshFilter>().sharedMesh;
		Tower_Movements ();
		Cursor.visible = true;
		RaycastHit hit;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
		{
			
			transform.position = hit.point;
			if (hit.collider.tag == "Floor") 
			{
				Placement_Shader.color = Tgreen;
				// Building needs both a floor hit and enough money, so clicking anywhere else
				// never spends.
				if (Input.GetButtonDown ("Fire1") && Currency >= Towers[Active_Tower].GetComponent<Price>().cost)
				{   
					Instantiate(Towers[Active_Tower], transform.position, transform.rotation);
					UGUI.moneyValue -= Towers [Active_Tower].GetComponent<Price> ().cost;
				}
				else if (Input.GetButtonDown ("Fire1"))
				{
					// Records the shortfall only. It is positive when the cost is above the money.
					missingMoney = Towers[Active_Tower].GetComponent<Price>().cost - UGUI.moneyValue;
				}
			}
			else
			{
				Placement_Shader.color = Tred;
			}
		}
	}
	//We use the left shift key and when this key is pressed we modify the
	// Rotation of the turret\ on build so when we are placing we 
	//can have the ability to change the directional face of the turret
	// If thats not being held then a simple rotation is applied
	//In the oppisite direction of the standered direction held.
	private void Tower_Movements()
	{
		// Holding Fire2 turns the ghost one degree per frame, and LeftShift reverses the
		// direction.
		if (!Input.GetKey (KeyCode.LeftShift) && Input.GetButton ("Fire2") == true) {
			transform.Rotate (0, 1, 0);
		}else if (Input.GetKey (KeyCode.LeftShift) && Input.GetButton ("Fire2") == true) {
		transform.Rotate (0, -1, 0);
	}
}
}
