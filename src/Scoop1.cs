/*
 * Drives a scoop that the player drags to carry filling from a bowl into two sushi pieces. Update
 * moves the object by the pointer's world-space motion while it is held. Bowl and container
 * notifications feed Fill, which uses fillIndex as a step counter. At the right steps Fill shows
 * the filling on the scoop or in a sushi half and enables a MoveToPos on each finished sushi.
 * CreateSecondSushi loads the second sushi and advances the counter. Scene objects are reached by
 * name through GameObject.Find, so those names must match exactly.
 */
using UnityEngine;
using System;

public class Scoop1 : MonoBehaviour
{
    public string MethodName;
    public string sushiPreName;

    /// <summary>
    /// Holds "bowl" or "container" after the latest touch, and is read by Fill to choose the step.
    /// </summary>
    string whoDidITouch;
    string whowasclicked;
    /// <summary>
    /// Odd steps expect the bowl and even steps expect the container. Steps 1–4 fill the first
    /// sushi and 5–8 fill the second.
    /// </summary>
    public int fillIndex = 1;
    
    
    bool isMouseDown = false;
    /// <summary>
    /// Vector3.zero here means no previous position, so the first held frame records a position
    /// without moving the scoop.
    /// </summary>
    Vector3 lastMousePosition = Vector3.zero;
    Vector3 originalPosition = Vector3.zero;

    //is the scoop put to a bowl or container? set to true once it's put
    bool isCollided = false;
    void Awake()
    {
        // add observer: EnterBowl
        NotificationCenter.DefaultCenter().AddObserver(this, "EnterBowl");     
        // add observer: EnterContainers
        NotificationCenter.DefaultCenter().AddObserver(this, "EnterContainers");
        // add observer: FinishThisStage
        NotificationCenter.DefaultCenter().AddObserver(this, "FinishThisStage");
        // add observer: CreateSecondSushi
        NotificationCenter.DefaultCenter().AddObserver(this, "CreateSecondSushi");
    }
    void EnterBowl()
    {
        isCollided = true;
        whoDidITouch = "bowl";

        Fill();
    }

    void EnterContainers()
    {
        isCollided = true;
        whoDidITouch = "container";
        Fill();
    }

    /// <summary>
    /// One call advances at most one step. From 2, a container touch gives 3, and the following
    /// check for step 3 then fails because it needs "bowl", not "container".
    /// </summary>
    void Fill() {
        if (fillIndex==1 && whoDidITouch=="bowl") {
            GameObject.Find("ingrediantOnScoop").GetComponent<SpriteRenderer>().enabled=true; 
            fillIndex++;
        } else if (fillIndex==2 && whoDidITouch=="container") {
            GameObject.Find("ingrediantOnScoop").GetComponent<SpriteRenderer>().enabled=false;
            GameObject.Find("ingrediantInSuShi1a").GetComponent<SpriteRenderer>().enabled=true;
            fillIndex++;
        }

        if (fillIndex==3 && whoDidITouch=="bowl") {
            GameObject.Find("ingrediantOnScoop").GetComponent<SpriteRenderer>().enabled=true; 
            fillIndex++;
        } else if (fillIndex==4 && whoDidITouch=="container") {
            GameObject.Find("ingrediantOnScoop").GetComponent<SpriteRenderer>().enabled=false;
            GameObject.Find("ingrediantInSuShi1b").GetComponent<SpriteRenderer>().enabled=true;
            // Sends the finished first sushi off through its MoveToPos component.
            GameObject.Find(sushiPreName+"1").GetComponent<MoveToPos>().enabled = true;

        }

        else if (fillIndex==5 && whoDidITouch=="bowl") {
            GameObject.Find("ingrediantOnScoop").GetComponent<SpriteRenderer>().enabled=true; 
            fillIndex++;
        } else if (fillIndex==6 && whoDidITouch=="container") {
            GameObject.Find("ingrediantOnScoop").GetComponent<SpriteRenderer>().enabled=false;
            GameObject.Find("ingrediantInSuShi2a").GetComponent<SpriteRenderer>().enabled=true;
            fillIndex++;
        }

        if (fillIndex==7 && whoDidITouch=="bowl") {
            GameObject.Find("ingrediantOnScoop").GetComponent<SpriteRenderer>().enabled=true; 
            fillIndex++;
        } else if (fillIndex==8 && whoDidITouch=="container") {
            GameObject.Find("ingrediantOnScoop").GetComponent<SpriteRenderer>().enabled=false;
            GameObject.Find("ingrediantInSuShi2b").GetComponent<SpriteRenderer>().enabled=true;
            fillIndex++;
           // Step 8 moves fillIndex to 9, and no branch matches it.
           GameObject.Find(sushiPreName+"2").GetComponent<MoveToPos>().enabled = true;
        }
    }

    void FinishThisStage()
    {
        NotificationCenter.DefaultCenter().PostNotification(this, "SM_LoadNextStage");

    }

    /// <summary>
    /// Stops the first sushi's movement and container behaviour before the second one appears.
    /// </summary>
    void CreateSecondSushi()
    {
        GameObject.Find(sushiPreName+"1").GetComponent<MoveToPos>().enabled = false;
        GameObject.Find(sushiPreName+"1").GetComponent<Container>().enabled = false;

        GameObject go;  
        go = (GameObject)Instantiate(Resources.Load(sushiPreName+"2"));
        // Strips "(Clone)" so that later Find calls using sushiPreName + "2" locate this instance.
        go.name = go.name.Replace("(Clone)", "");

        fillIndex++;
    }


    //the scoop is dragged with the mouse or finger
    void Update()
    {

    // Each scoop instance runs this raycast. Any collider whose name contains "scoop" is recorded,
    // and only the instance whose own name matches then follows the pointer.
    if(Input.GetMouseButtonDown (0))
     {
       var hit2d = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero ) ;
       if (hit2d.collider != null && hit2d.collider.name.Contains("scoop") ) {
         isMouseDown = true;
         whowasclicked = hit2d.collider.name;

       }
     }

        //check if the mouseup event is on the gameobject itself, 
     if(whowasclicked == gameObject.name) {
             //check if gameobject is selected and mouse bottom is up
         if(Input.GetMouseButtonUp(0) && isMouseDown ){
            // Releasing resets the previous position, so the next drag starts without a jump.
            isMouseDown = false; 
            lastMousePosition = Vector3.zero;    
         }
         if(isMouseDown) {
             if(lastMousePosition != Vector3.zero){
             // The change in world-space pointer position since last frame, added to the clicked
             // scoop so it keeps its offset from the pointer.
             Vector3 delta = Camera.main.ScreenToWorldPoint(Input.mousePosition) - lastMousePosition; 
             //apply changes only to the clicked scoop
             
             GameObject.Find(whowasclicked).transform.position += delta;
         }
         // Recorded every held frame so each delta covers a single frame.
         lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
     }
     }
    
    }

}
