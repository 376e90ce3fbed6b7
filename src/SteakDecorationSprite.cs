using UnityEngine;

public class SteakDecorationSprite : MonoBehaviour
{
	public Sprite SpritePork;
	public Sprite SpriteBeef;

	// Use this for initialization
	void Start()
	{
		// Order 1 shows pork and order 2 beef. Any other ID keeps the sprite set in the scene.
		if(GameData2.CurrentOrderID == 1)
		{
			this.gameObject.GetComponent<SpriteRenderer>().sprite = SpritePork;
		}
		else if(GameData2.CurrentOrderID == 2)
		{
			this.gameObject.GetComponent<SpriteRenderer>().sprite = SpriteBeef;
		}
	}

	// Update is called once per frame
	void Update()
	{
	}
}
