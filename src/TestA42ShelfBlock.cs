using UnityEngine;

/// <summary>
/// Only logs trigger events; placement is judged by bounds checks in the toy instead.
/// </summary>
public class TestA42ShelfBlock : MonoBehaviour
{
    public string ColliderMateName;
    // Start is called before the first frame update
    void Start()
    {

    }

     void OnTriggerStay2D(Collider2D collider2D)
    {
        Debug.Log("OnTriggerStay2D");
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        
        Debug.Log("OnTriggerEnter2D");
    }

    void OnTriggerExit2D(Collider2D other)
    {
        Debug.Log("OnTriggerExit2D");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
