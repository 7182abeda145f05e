using UnityEngine;


public class MoneyScript : MonoBehaviour 
{
	public float money;
	/// <summary>
	/// The money value overwrites moneyValue every frame.
	/// </summary>
	public static TextEditor UGUI;

	void Start ()
	{
		UGUI = GameObject.Find ("GameMaster").GetComponent<TextEditor> ();
	}

	void Update () 
	{
		UGUI.moneyValue = money;
	}
}
