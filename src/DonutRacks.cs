using UnityEngine;

public class DonutRacks : MonoBehaviour {

	public GameObject NextButton;
	public DonutCandyBottle[] CandyBottles;
	public GameObject CelebrateParticle;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Shows the next button and enables the candy bottles so pouring can begin.
	/// </summary>
	public void DonutRacks_Step2()
	{
		NextButton.SetActive(true);
		foreach (DonutCandyBottle candy in CandyBottles)
		{
			candy.enabled = true;
		}
	}

	public void DonutRacks_Step3()
	{
	}
}
