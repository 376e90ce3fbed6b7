/*
 * Two-press fryer switch that posts Start on the first press and End on the second, then disables
 * itself.
 */
using UnityEngine;

public class DonutMachineButton : MonoBehaviour {

	public Sprite SpriteYellow;
	public Sprite SpriteGreen;

	public AudioClip ClipButton;

	private bool IamOn = false;

	private bool isMouseDown = false;
	private Vector3 lastMousePosition = Vector3.zero;
	private Vector3 originalPosition = Vector3.zero;
	private string whowasclicked;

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
				// Any collider hit is recorded, so the name check below decides whether this
				// button reacts.
				isMouseDown = true;
				whowasclicked = mouseOn.collider.name;
			}
		}

		if (this.whowasclicked != this.gameObject.name)
		{
			return;
		}

		// Acting only on the press frame keeps a held button from toggling repeatedly.
		if (Input.GetMouseButtonDown(0))
		{
            if(!IamOn)
            {
                // Clearing the name makes later frames return early until this button is pressed
                // again.
                this.whowasclicked = string.Empty;
                gameObject.GetComponent<SpriteRenderer>().sprite = SpriteYellow;
                IamOn = true;
                NotificationCenter.DefaultCenter().PostNotification(this, "DonutFryMachine_Start");
            }
			else
			{
                this.whowasclicked = string.Empty;
                gameObject.GetComponent<SpriteRenderer>().sprite = SpriteGreen;
				IamOn = false;
				NotificationCenter.DefaultCenter().PostNotification(this, "DonutFryMachine_End");
				// Disabling the component ignores all further clicks.
				this.enabled = false;
			}
		}
	}
}
