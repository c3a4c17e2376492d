using UnityEngine;

public class ModelOffset : MonoBehaviour
{
	/// <summary>
	/// Shared by all instances and never reset, so the offset keeps growing across scene loads.
	/// </summary>
	static int numInScene = 0;
	
	// Use this for initialization
	void Start ()
	{
		numInScene++;
		// Each new instance shifts 1000 units further along x, keeping preview models apart: the
		// first moves by 1000, the second by 2000.
		transform.Translate(1000 * numInScene, 0, 0);
	}
}
