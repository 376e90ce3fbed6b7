/*
 * Lets the player click one character outside the shop to send it through the door curtain. The
 * clicked character turns to face the curtain, the spawners are disabled, every other
 * Player-tagged character is removed, and the character is pushed toward the curtain.
 */
using UnityEngine;
using UnityEngine.SceneManagement;



public class charactorEnterToShop : MonoBehaviour {

  public AudioClip clickClip;
  public bool facingLeft;
  public int charactorIndex;
  public AudioClip clip;
  private Transform doorCurtain;
  private bool isPass;
  private GameObject charactorCreator;
  private bool canInteract = true;


  private void Start()
  {
    this.charactorCreator = GameObject.Find("charactorCreator");
    this.doorCurtain = GameObject.Find("doorCurtain").transform;
  }

  private void Update() {

    if (Input.GetMouseButtonDown(0) && this.canInteract) {      
      RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

      // Every instance runs this test, and only the one whose name matches the hit collider goes
      // on, so characters need distinct names.
      if (hit.collider == null || hit.collider.name != this.gameObject.name)
      {
        return;
      }

      if (hit.collider!= null && hit.collider.gameObject.tag == "Player") {

        SoundManager.instance.PlaySingle(clip);

        //if already passed, then false

        if (this.facingLeft)
          this.isPass = this.transform.position.x - this.doorCurtain.position.x > 0 ? false : true;
        else
          this.isPass = this.transform.position.x - this.doorCurtain.position.x > 0 ? true : false;

        Vector3 side = this.doorCurtain.position - gameObject.transform.position;

        // isPass is true when the character faces away from the curtain, so it flips; for example,
        // facing left at x 3 with the curtain at 0 gives false and no flip.
        if (this.isPass)
          this.Flip();


        side = new Vector3(side.x, side.y, 0);


        foreach (charactorCreator creator in this.charactorCreator.GetComponentsInChildren<charactorCreator>())
        {
          creator.enabled = false;
        }

        //destory other chrarctor
        GameObject[] otherGameObjs = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject otherGameObj in otherGameObjs)
        {
          // Compares by name, so another character with this one's name is kept.
          if (otherGameObj.name != this.gameObject.name)
          {
            Destroy(otherGameObj);
          }
        }

        doorCurtain.gameObject.GetComponent<BoxCollider2D>().enabled = true;


        // Velocity is 0.6 times the offset, so characters farther away move faster; an offset of
        // (-5, 1) gives (-3, 0.6).
        GetComponent<Rigidbody2D>().velocity = new Vector2(side.x * 0.6f, side.y * 0.6f);

      }
    }
  }

  public void Flip()
  {
    Vector3 theScale = transform.localScale;
    theScale.x *= -1;
    transform.localScale = theScale;
  }
}
