using UnityEngine;

public class SpriteController : MonoBehaviour {

	public Sprite[] Sprites ; 

	// Use this for initialization
	void Start () {
	
		// CurrentOrderID counts from 1; 0 or a value above Sprites.Length throws an index error.
		gameObject.GetComponent<SpriteRenderer>().sprite = Sprites[ GameData2.CurrentOrderID - 1 ] ;

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
