/*
 * Posts the decoration step notification when this object's collider is pressed.
 */
using UnityEngine;

public class DonutDecorationNextButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			RaycastHit2D mouseOn = Physics2D.Raycast((Vector2)Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
			if (mouseOn.collider != null)
			{
				if (mouseOn.collider.name == gameObject.name)
				{
                    NotificationCenter.DefaultCenter().PostNotification(this, "DonutDecorationManager_Step");
					// Hiding itself means it cannot post again until something reactivates it.
					gameObject.SetActive(false);
				}
			}
		}
	}
}
