using UnityEngine;
/// <summary>
/// Holds a reference to the stove button; it has no logic.
/// </summary>
public class Stove : MonoBehaviour
{
    public GameObject StoveButton;
    // Use this for initialization
    void Awake()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
