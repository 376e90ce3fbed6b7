using UnityEngine;

public class CameraDrag : MonoBehaviour {
	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Drag is read in OnGUI so movement happens only while the mouse button is held; vertical
	/// motion is ignored.
	/// </summary>
	void OnGUI(){
		if (Event.current.type == EventType.MouseDrag) {
			float move_x =Input.GetAxis ("Mouse X");
			float move_y = Input.GetAxis ("Mouse Y");

			transform.Translate (new Vector3 (-move_x, 0, 0) * Time.deltaTime * 80);
		}
	}
}
