/*
 * Holds stage roots. InitChild re-enables the TestA113OptionObject components under Stages at the
 * given zero-based index.
 */
using UnityEngine;

public class TwoCircleBG : MonoBehaviour
{
    public GameObject[] Stages;
    void Start()
    {


    }

    void InitChild(int stageIndex)
    {
        TestA113OptionObject[] other = Stages[stageIndex].GetComponentsInChildren<TestA113OptionObject>();
        foreach (var item in other)
        {
            item.enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
