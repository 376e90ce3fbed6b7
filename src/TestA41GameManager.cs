using UnityEngine;

/// <summary>
/// Registers for a notification name that has no matching method in this class.
/// </summary>
public class TestA41GameManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "TestA41GameManager");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
