using UnityEngine;

/// <summary>
/// Holds no fields or logic.
/// </summary>
public class FruitCategory : MonoBehaviour 
{
	#region Events

	#endregion

	#region Fields

	#endregion

	#region Setup


	// Use this for initialization
	void Start () 
	{
		
	}

	#endregion





	// Update is called once per frame
	void Update () 
	{
	
	}
}
