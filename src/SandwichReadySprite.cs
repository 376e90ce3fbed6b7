/*
 * Builds the finished sandwich at start by giving each of the four choice renderers the sprite at
 * the index stored in GameData2 for its step, for example Step3Choice 2 shows Sprite3[2]. An index
 * outside an array throws in Start.
 */
using UnityEngine;



public class SandwichReadySprite : MonoBehaviour
{
    public Sprite[] Sprite1;
    public Sprite[] Sprite2;
    public Sprite[] Sprite3;
    public Sprite[] Sprite4;
    public GameObject Choice1;
    public GameObject Choice2;
    public GameObject Choice3;
    public GameObject Choice4;

    void Start()
    {
        Choice1.GetComponent<SpriteRenderer>().sprite = Sprite1[GameData2.Step1Choice];
        Choice2.GetComponent<SpriteRenderer>().sprite = Sprite2[GameData2.Step2Choice];
        Choice3.GetComponent<SpriteRenderer>().sprite = Sprite3[GameData2.Step3Choice];
        Choice4.GetComponent<SpriteRenderer>().sprite = Sprite4[GameData2.Step4Choice];
    }

    // Update is called once per frame
    void Update()
    {

    }

}
