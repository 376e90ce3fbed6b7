/*
 * Sets the two decoration sprites at start. The player's step choices are used directly as array
 * indices, so a choice outside either array's bounds throws.
 */
using UnityEngine;

public class PlateSteakReadyToEat : MonoBehaviour
{
    public GameObject Decoration1;
    public GameObject Decoration2;

    public Sprite[] Decoration1Sprites;
    public Sprite[] Decoration2Sprites;

	void Start()
	{
        InitSprite();
	}

    void InitSprite()
    {
        Decoration1.GetComponent<SpriteRenderer>().sprite = Decoration1Sprites[GameData2.Step1Choice];
        Decoration2.GetComponent<SpriteRenderer>().sprite = Decoration2Sprites[GameData2.Step2Choice];
    }

	void Update()
	{
	}
}
