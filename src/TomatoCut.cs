/*
 * Brings the tomato into place at start and swaps its sprite when a "TomatoCut_Cut" notification
 * carries an int index into TomatoCuts. With IsMoveIntoScenes it waits 0.8 s, moves localPosition
 * toward DestPos at 30 units a second, then plays ClipEffect and posts AfterMoveIntoMethod if it
 * is set. Otherwise it places the object at DestPos at once.
 */
using UnityEngine;
using System.Collections;

public class TomatoCut : MonoBehaviour
{
    public bool IsMoveIntoScenes = true;
    public Vector3 DestPos;
    public string AfterMoveIntoMethod;

    public AudioClip ClipEffect;

    public Sprite[] TomatoCuts;
    Vector3 OriginalPos;

    void Start()
    {
        if (IsMoveIntoScenes)
        {
            OriginalPos = gameObject.transform.position;
            StartCoroutine(MoveToPosition());
        }
        else
        {
            // This sets the world position, while the slide moves the local position, so the two
            // match only when the parent adds no offset.
            gameObject.transform.position = DestPos;
        }
    }

    void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "TomatoCut_Cut");
    }

    void TomatoCut_Cut(Notification noti)
    {
        int index = (int)noti.data;
        // A null entry clears the sprite and an index beyond the array throws; data 2 shows
        // TomatoCuts[2].
        if (TomatoCuts[index] != null)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = TomatoCuts[index];
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = null;
        }
    }

    IEnumerator MoveToPosition()
    {
        float Distance;
        bool CanUnlockMouse = false;

        yield return new WaitForSeconds(0.8f);
        // MoveTowards lands exactly on the target once it is within one step, and Unity's vector
        // inequality allows a tiny tolerance, so the loop ends.
        while (gameObject.transform.localPosition != DestPos)
        {
            gameObject.transform.localPosition = Vector3.MoveTowards(gameObject.transform.localPosition, DestPos, 30 * Time.deltaTime);
            Distance = Vector3.Distance(gameObject.transform.localPosition, DestPos);
            if (Distance <= 0.1 && CanUnlockMouse == false)
            {
                CanUnlockMouse = true;
            }
            yield return 0;
        }
        SoundManager.instance.PlaySingle(ClipEffect);
        if (!string.IsNullOrEmpty(AfterMoveIntoMethod))
        {
            NotificationCenter.DefaultCenter().PostNotification(this, AfterMoveIntoMethod);
        }
    }
    // Update is called once per frame
    void Update()
    {

    }
}
