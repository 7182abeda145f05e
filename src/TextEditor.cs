using UnityEngine;
using System.Collections;
using UnityEngine.UI;

//This script targets a UGUI text and changes its value;
public class TextEditor : MonoBehaviour {
	public Text HealthText;
	public Text MoneyText;
	public Text ScoreText;
	public float moneyValue;
	public int ScoreValue;
	public float healthValue = 100;
	public string Zeros = "000000";
	public float timer;

	//This methos updates the UI 
	//Everyframe;
	// it updates the ui using the variable from a public float
	void Update () {
		// This line is overwritten by PlaceZeros later in the same frame whenever the score is
		// 99999 or less.
		ScoreText.text = "Score: "+ Zeros + ScoreValue;
		TextUpdater ();
		PlaceZeros ();
		// A new coroutine starts every frame while health is zero or below, so several reloads can
		// be waiting at once.
		StartCoroutine (HealthCheck ());
	}
	void TextUpdater()
	{
		HealthText.text = "Health: "+healthValue;
		MoneyText.text = "Money: " +moneyValue;
	}
	/// <summary>
	/// Pads the score to about six digits. For example, 1234 gets "000" and shows "Score: 0001234".
	/// Above 99999, Zeros keeps its last value.
	/// </summary>
	void PlaceZeros()
	{
		//This statement checks for how large the score value is
		// and changes the parameters acoordinaly 
		if(ScoreValue <= 99)
		{
			Zeros = "00000";
			ScoreText.text = "Score: "+ Zeros + ScoreValue;
		}
		else if(ScoreValue <= 999)
		{
			Zeros = "0000";
			ScoreText.text = "Score: "+ Zeros + ScoreValue;
		}
		else if(ScoreValue <= 9999)
		{
			Zeros = "000";
			ScoreText.text = "Score: "+ Zeros + ScoreValue;
		}
		else if(ScoreValue <= 99999)
		{
			Zeros = "00";
			ScoreText.text = "Score: "+ Zeros + ScoreValue;
		}
	}
	// When health runs out the level is reloaded after the timer
	IEnumerator HealthCheck()
	{
		if(healthValue <= 0)
		{
			// Clamped so the HUD never shows negative health while the reload timer runs.
			healthValue = 0;
			yield return new WaitForSeconds (timer);
			Application.LoadLevel (0);

		}


	}
}
