/*
 * Tints the UI Image on this object for each pointer state: ColorOver on enter, ColorClick on
 * press, and ColorNormal on release or exit. A release while the pointer is still over the button
 * therefore shows the normal color, not the over color.
 */
using UnityEngine;

public class TestA43ConfirmButton : MonoBehaviour
{
    public Color ColorOver;
    public Color ColorClick;
    public Color ColorNormal;

    public AudioClip ClipWrong;
    // Start is called before the first frame update
    void Start()
    {

    }

   public void OnItemEnter()
    {
        gameObject.GetComponent<UnityEngine.UI.Image>().color= ColorOver;
    }
    public void OnItemUp()
    {
        gameObject.GetComponent<UnityEngine.UI.Image>().color = ColorNormal;
    }

    public void OnItemDown()
    {
        gameObject.GetComponent<UnityEngine.UI.Image>().color = ColorClick;
    }

    public void OnItemExit()
    {
        gameObject.GetComponent<UnityEngine.UI.Image>().color = ColorNormal;
    }

    public void OnItemClick()
    {
    }

}
