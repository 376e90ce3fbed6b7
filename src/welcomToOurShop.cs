/*
 * Makes a shop sprite a tap target. A press outside the UI raycasts at the pointer. If it hits a
 * collider with this object's name, the nearest Player-tagged object walks into nextSceneName.
 * Restaurant 1 ignores taps while its saved lock flag is "y".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class welcomToOurShop : MonoBehaviour
{
	private void Start()
	{
	}

	private GameObject GetClosestObject(GameObject[] enemies)
	{
		GameObject result = null;
		// Starting at infinity means the first object always wins the first comparison, and an
		// empty array returns null.
		float num = float.PositiveInfinity;
		Vector3 position = base.transform.position;
		foreach (GameObject gameObject in enemies)
		{
			float num2 = Vector3.Distance(gameObject.transform.position, position);
			if (num2 < num)
			{
				result = gameObject;
				num = num2;
			}
		}
		return result;
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (this.ui.GetComponent<UI_Avoider>().isTouchOnUI())
			{
				return;
			}
			// With a zero direction, the raycast only tests the point under the pointer.
			RaycastHit2D raycastHit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
			// The hit is matched by name, not by reference.
			if (raycastHit2D.collider != null && raycastHit2D.collider.name == base.gameObject.name)
			{
				if (this.RestaurantIndex == 1)
				{
					string kaoYaIsLock = GameData2.GetKaoYaIsLock();
					if (kaoYaIsLock == "y")
					{
						return;
					}
				}
				GameObject gameObject = this.GetClosestObject(GameObject.FindGameObjectsWithTag("Player"));
				if (gameObject != null)
				{
					gameObject.GetComponent<walkingCharactor>().WalkIntoShop(base.gameObject.transform.position.x, this.nextSceneName);
					foreach (GameObject gameObject2 in GameObject.FindGameObjectsWithTag("Shop"))
					{
					}
				}
			}
		}
	}

	public string nextSceneName;

	public GameObject ui;

	public int RestaurantIndex;
}
