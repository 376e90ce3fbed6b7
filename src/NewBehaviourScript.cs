using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
        l = GetComponent<LineRenderer>();

	}
    private LineRenderer l;
    public GameObject f;
    public GameObject f1;
	// Update is called once per frame
	void Update () {
        // Redraws the two-point line between f and f1 every frame.
        l.SetPosition(0, f.transform.position);
        l.SetPosition(1, f1.transform.position);
	}
}
