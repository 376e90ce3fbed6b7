using UnityEngine;

public class TestA113Frame : MonoBehaviour
{
    public string MethodName;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Data is "frameName_otherName"; listeners split on '_', so neither name may contain an
        // underscore.
        NotificationCenter.DefaultCenter().PostNotification(this, "Enter", gameObject.name + "_" + other.gameObject.name);

    }

    private void OnTriggerExit2D(Collider2D other)
    {
        NotificationCenter.DefaultCenter().PostNotification(this, "Exit", gameObject.name + "_" + other.gameObject.name);
    }
}
