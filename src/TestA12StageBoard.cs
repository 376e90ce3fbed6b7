using UnityEngine;

public class TestA12StageBoard : MonoBehaviour
{
    void Start()
    {

    }

    /// <summary>
    /// Posts the notification that makes every piece store its current position as its return
    /// point.
    /// </summary>
    public void RemberPos()
    {
        NotificationCenter.DefaultCenter().PostNotification(this, "TestA12Item_RememberPos");
    }
    // Update is called once per frame
    void Update()
    {

    }
}
