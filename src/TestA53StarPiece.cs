using UnityEngine;

public class TestA53StarPiece : MonoBehaviour
{

    /// <summary>
    /// Set once a piece lands on this slot; later pieces that fall inside its bounds skip it.
    /// </summary>
    public bool HasMatched = false; 

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
