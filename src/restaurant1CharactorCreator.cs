using UnityEngine;

public class restaurant1CharactorCreator : MonoBehaviour
{
	public GameObject[] charactorSit;


	/// <summary>
	/// Spawns the chosen character at this object's position. CurrentCharactorIndex must be a valid
	/// index into charactorSit.
	/// </summary>
	void Start()
	{  
		//instantiated outside of shop
		Instantiate(this.charactorSit[GameData2.CurrentCharactorIndex], this.gameObject.transform.position, Quaternion.identity);

	}

	// Update is called once per frame
	void Update()
	{
	}
}
