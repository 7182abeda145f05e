using UnityEngine;


public class MoneyScript : MonoBehaviour 
{
	public float money;
	/// <summary>
	/// A static field never assigned here; it must be set from elsewhere before Update, and the
	/// money value overwrites moneyValue every frame.
	/// </summary>
	public static TextEditor UGUI;

	void Update () 
	{
		UGUI.moneyValue = money;
	}
}
