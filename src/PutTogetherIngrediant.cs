/*
 * Lets the player drag an ingredient with the mouse and glide it back to where it started. On
 * mouse-down, a 2D raycast at the cursor picks any collider whose tag contains "Ingrediant", and
 * every instance records the hit name. Only the instance whose own name matches keeps running, and
 * it follows the cursor until release. Another component calls PutTogetherIngrediant_MoveBack to
 * return the ingredient over 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class PutTogetherIngrediant : MonoBehaviour 
{
	public int tipsStartIndex;
	public int tipsEndIndex;
	private string whoDidITouch;
	private string whowasclicked;
	public bool isMouseDown = false;
	Vector3 lastMousePosition = Vector3.zero;
	Vector3 originalPosition = Vector3.zero;
	private bool isCollided = false;

	// Use this for initialization
	void Start ()
	{
		// Captured once in Start, so MoveBack always returns to the position the object had when
		// the scene started, not where an earlier drag left it.
		originalPosition = this.gameObject.transform.position;
	}

	void OnEnable()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonDown (0)) 
		{
			RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition),Vector2.zero);
			if(hit.collider!=null)
			{
				if (hit.collider.tag.Contains("Ingrediant")) 
				{
					isMouseDown = true;
					whowasclicked = hit.collider.name;
				}
			} 
		}

		if (whowasclicked != this.gameObject.name) 
		{
			return;
		} 

		if (Input.GetMouseButtonUp (0)) 
		{
			if (isMouseDown) 
			{
				isMouseDown = false;
				lastMousePosition = Vector3.zero;
			}
		}

		if (isMouseDown) 
		{
			// Vector3.zero means there is no previous sample yet, so the first frame of a drag
			// only records the cursor and the object does not jump.
			if (lastMousePosition != Vector3.zero) 
			{
				// The object is placed a deltaTime fraction of the way from last frame's cursor
				// point toward the current one, so it sits near where the cursor just was; z keeps
				// the object's own depth.
				Vector3 dis = Vector3.Lerp(lastMousePosition,Camera.main.ScreenToWorldPoint(Input.mousePosition),Time.deltaTime);
				dis = new Vector3(dis.x,dis.y,transform.position.z);
				this.gameObject.transform.position = dis;
			} 
			lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		} 
		else 
		{
		}
	}

	public void PutTogetherIngrediant_MoveBack()
	{
		StartCoroutine(MoveObject(this.gameObject.transform.position,originalPosition,0.3f));
	}

	IEnumerator MoveObject(Vector3 startPos, Vector3 endPos, float time)
	{
		//Move object
		float i = 0.0f;
		// On the last frame i passes time, so i / time can exceed 1, but Lerp clamps it and the
		// object ends exactly on endPos.
		while (i <= time) 
		{
			i += Time.deltaTime;
			transform.position = Vector3.Lerp(startPos , endPos, i / time);
			yield return null;

		}

		Debug.Log ("移动结束");
	}
	
}
