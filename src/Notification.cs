/*
 * Message passed through the notification center: the posting component, the notification name and
 * an optional payload.
 */
using UnityEngine;

public class Notification {

    public Component sender;
    public string name;
    public object data;

    public Notification(Component aSender,string aName)
    {
        sender = aSender;
        name = aName;
        // The two-argument form leaves the payload null.
        data = null;
    }

    public Notification(Component aSender, string aName,object aData)
    {
        sender = aSender;
        name = aName;
        data = aData;
    }

}
