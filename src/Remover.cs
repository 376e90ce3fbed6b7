using UnityEngine;

public class Remover : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Destroys every object that enters its trigger, whatever its tag.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col){
		Destroy (col.gameObject);
	}
}
