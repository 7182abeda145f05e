/*
 * Holds the chosen level and difficulty on an object that survives scene loads; each level setter
 * also copies the level into Play's levelFloat.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour {
	public int Level;
	public float Difficulty;
	public Slider DifficultySelector;
	public LoadSelectedLevel Play;
	void Start () {
		DontDestroyOnLoad(gameObject);
	}
	void SetDifficulty()
	{
		Difficulty = DifficultySelector.value;
	}
	void SetLevelOne()
	{
		Level = 1;
		Play.levelFloat = Level;
	}
	void SetLevelTwo()
	{
		Level = 2;
		Play.levelFloat = Level;
	}
	void SetLevelThree()
	{
		Level = 3;
		Play.levelFloat = Level;
	}
}
