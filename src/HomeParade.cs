/*
 * On the first visit, when GameData2 reports "y", clears the flag, fires the CameraParade trigger
 * and disables HomeDrag; EnableDrag restores dragging and disables the Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeParade : MonoBehaviour
{
    void Start()
    {
        if(GameData2.GetFirstTimeParade()=="y")
        {
            GameData2.SetFirstTimeParade("n");
            gameObject.GetComponent<Animator>().SetTrigger("CameraParade");
            gameObject.GetComponent<HomeDrag>().enabled = false;
        }
    }

    void EnableDrag()
    {
        gameObject.GetComponent<HomeDrag>().enabled = true;
        gameObject.GetComponent<Animator>().enabled = false;
    }
    void Update()
    {

    }
}
