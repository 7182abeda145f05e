using UnityEngine;

//Holds the waypoints that the enemies follow
public class ArrayHolder : MonoBehaviour 
{
	/// <summary>
	/// Each enemy copies this array on Start and walks it in index order, so the order here is the
	/// route order and the last entry is the goal.
	/// </summary>
	public GameObject[] checkpoints;
}
