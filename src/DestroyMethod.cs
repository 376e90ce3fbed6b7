using UnityEngine;

public class DestroyMethod : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}

	/// <summary>
	/// Public so it can be called from outside the script, and it removes the whole object, not
	/// just this component.
	/// </summary>
	public void DestroyMe(){
		Destroy(gameObject);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
