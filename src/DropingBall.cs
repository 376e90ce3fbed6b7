/*
 * Attaches a falling ball to the named donut once the ball enters it.
 */
using UnityEngine;
using System.Collections;

public class DropingBall : MonoBehaviour
{
    private GameObject Donut;
    public string DonutName;
    private bool Invoked = false;

	// Use this for initialization
	void Start ()
    {
        Donut = GameObject.Find(DonutName);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!Invoked)
        {
            PolygonCollider2D Col = Donut.GetComponent<PolygonCollider2D>();
            Vector3 v3 = gameObject.transform.position;
            // This tests the collider's axis-aligned bounding box, not the exact polygon outline.
            if (Col.bounds.Contains(v3))
            {
                // Set before the coroutine starts, so the attach runs only once per ball.
                Invoked = true;
                StartCoroutine(DelayTrigger());

            }
        }

	}

    private IEnumerator DelayTrigger()
    {
        // The ball keeps falling for this random 0.05–0.30 s before it stops.
        float MakeMeLastingly = UnityEngine.Random.Range(0.05f, 0.30f);
        yield return new WaitForSeconds(MakeMeLastingly);

        gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        gameObject.GetComponent<Rigidbody2D>().simulated = false;
        // Once physics is off, parenting makes the ball move with the donut.
        gameObject.transform.parent = Donut.transform;
    }
}
