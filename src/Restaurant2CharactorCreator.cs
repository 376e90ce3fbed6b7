using UnityEngine;

public class Restaurant2CharactorCreator : MonoBehaviour
{
	public GameObject[] charactorSit;


	/// <summary>
	/// Spawns the chosen character at the prefab's own position. CurrentCharactorIndex must be a
	/// valid index into charactorSit.
	/// </summary>
	void Start()
	{
		//instantiated outside of shop
		Instantiate(this.charactorSit[GameData2.CurrentCharactorIndex]);

	}

	// Update is called once per frame
	void Update()
	{
	}
}
