using UnityEngine;

public class Explode : MonoBehaviour 
{
	public GameObject field;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void OnTriggerEnter () 
	{
		field.SetActive(true);
	}
}
