/*
 * Drops a stamp at the hit point with a hit sound. Before destroying its own object, it posts a
 * notification that lets the raw steak take hits again.
 */
using UnityEngine;

public class Hammer : MonoBehaviour
{
    public AudioClip ClipHit;
    public GameObject GoStamp;
    public GameObject GoHitPoint;

	void Start()
	{
		
	}

	void Update()
	{
	}

    public void PlayHitSound()
    {
        Instantiate(GoStamp, GoHitPoint.transform.position, Quaternion.identity);
        SoundManager.instance.PlaySingle(ClipHit);
    }

    public void Destroy()
    {
        NotificationCenter.DefaultCenter().PostNotification(this, "SteakRawHit_EnableCanHit");
        Destroy(gameObject);
    }
}
