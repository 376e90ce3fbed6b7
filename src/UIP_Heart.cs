using UnityEngine;
using UnityEngine.UI;

public class UIP_Heart : MonoBehaviour {

    public Text Text;
	// Use this for initialization
	void Start () {
		
	}
	
    /// <summary>
    /// The notification data has to be a boxed int; any other type throws on the cast.
    /// </summary>
    void UIP_Heart_Update(Notification noti)
    {
        int a = (int)noti.data;
        Text.text = a.ToString();
    }

	// Update is called once per frame
	void Update () {
		
	}
}
