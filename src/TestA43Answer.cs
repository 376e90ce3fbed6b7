/*
 * Shows this answer sprite as a hint when a matching player piece is near. Each frame it checks
 * every Player-tagged object found at Start whose PlayerType equals AnswerType. The sprite shows
 * when such an object is within TipMinDistance and is hidden otherwise.
 */
using UnityEngine;

public class TestA43Answer : MonoBehaviour
{
    GameObject[] Goes;
    public int AnswerType = 0;
    public float TipMinDistance = 0.25f;

    // Start is called before the first frame update
    void Start()
    {
        Goes = GameObject.FindGameObjectsWithTag("Player");
    }

    // Update is called once per frame
    void Update()
    {
        // With several matching players, the last one in the array decides the frame: one at 0.1
        // followed by one at 1.0 leaves the sprite hidden.
        foreach (var v in Goes)
        {
            if (v.GetComponent<TestA43Player>().PlayerType != AnswerType) continue;
            float distance = Vector2.Distance(gameObject.transform.position, v.transform.position);
            if (distance <= TipMinDistance)
            {
                if (v.GetComponent<TestA43Player>().PlayerType == AnswerType)
                {
                    gameObject.GetComponent<SpriteRenderer>().enabled = true;
                }
                else
                {
                    gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
            }
            else
            {
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
        }
    }
}
