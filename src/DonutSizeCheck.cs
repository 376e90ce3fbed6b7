/*
 * Looks up the plate donut by name at start and sets its size and movement by scene: full scale
 * and fixed in Donut3Decoration, half scale and movable in DonutRestaurant. Other scenes leave it
 * unchanged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DonutSizeCheck : MonoBehaviour {

	public GameObject PlateDonut;
	public string PlateDonutName = "PlateDonut";
	// Use this for initialization
	void Start () {
		PlateDonut = GameObject.Find(this.PlateDonutName);

		string CurrentScene = SceneManager.GetActiveScene().name;
		if (CurrentScene == "Donut3Decoration")
		{
			PlateDonut.transform.localScale = new Vector3(1, 1, 1);
			PlateDonut.GetComponent<MovingObject3>().enabled = false;
		}

		else if (CurrentScene == "DonutRestaurant")
		{
			PlateDonut.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			PlateDonut.GetComponent<MovingObject3>().enabled = true;
		}


	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
