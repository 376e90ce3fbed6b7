/*
 * Reports whether the mouse is over any UI graphic, raycasting from each GraphicRaycaster on this
 * object or its children.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class UI_Avoider : MonoBehaviour {

	/// <summary>
	/// Returns true on the first raycaster that reports a hit, and false if none does. The
	/// EventSystem must sit on a direct child named EventSystem.
	/// </summary>
	public bool isTouchOnUI()
	{
		EventSystem uiEvent = gameObject.transform.Find("EventSystem").GetComponent<EventSystem>();
		Transform[] cans = gameObject.GetComponentsInChildren<Transform>();
		
		foreach (Transform t in cans){
			GraphicRaycaster graphicRaycaster = t.GetComponent<GraphicRaycaster>();
			if (graphicRaycaster){
				PointerEventData eventData = new PointerEventData(uiEvent);
				eventData.pressPosition = Input.mousePosition;
				eventData.position = Input.mousePosition;
				List<RaycastResult> list = new List<RaycastResult>();
				graphicRaycaster.Raycast(eventData, list);
				if (list.Count > 0)
					return true;
			}
		}
		return false;
	}
}
