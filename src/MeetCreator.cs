/*
 * Shows the pork model for order 1 and the beef model for order 2. Any other ID leaves both as the
 * scene set them.
 */
using UnityEngine;

public class MeetCreator : MonoBehaviour
{
	public GameObject BeefRaw;
	public GameObject PorkRaw;

	void Start()
	{
		if(GameData2.CurrentOrderID == 1)
		{
			PorkRaw.SetActive(true);
			BeefRaw.SetActive(false);
		}
		else if(GameData2.CurrentOrderID == 2)
		{
			PorkRaw.SetActive(false);
			BeefRaw.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update()
	{
		
	}
}
