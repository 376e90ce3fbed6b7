/*
 * Loops a prompt animation forever: Start records the starting position, and each Prompt cycle
 * snaps back there, scales to 0.6, slides 6 units right over 2 seconds, scales to 0.8, then calls
 * Prompt again from the last tween's completion.
 */
using UnityEngine;
using DG.Tweening;
public class HarvestingFruitPrompt : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        self = gameObject.transform.position;
        Prompt();
    }
    Vector3 self;
    void Prompt()
    {


        gameObject.transform.position = self;

        gameObject.transform.DOScale(0.6f, 1f).onComplete = () =>
        {
            gameObject.transform.DOMoveX(transform.position.x + 6, 2, false).onComplete = () =>
            {
                gameObject.transform.DOScale(0.8f, 1f).onComplete = () =>
                {

                    Prompt();
                };
            };
        };

    }
    // Update is called once per frame
    void Update()
    {

    }
}
