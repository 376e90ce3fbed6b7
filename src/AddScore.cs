using UnityEngine;

public class AddScore : MonoBehaviour
{
    public Sprite[] SpriteNumber;
    // Start is called before the first frame update
    void Start()
    {

    }
    public void SetScore(int score)
    {
        // Scheduled first, so the object is removed after 1.5 seconds even if a later line throws.
        Destroy(this.gameObject, 1.5f);
        this.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 80);
        // Score 1 maps to SpriteNumber[0]; score must be between 1 and the array length, or
        // indexing throws.
        this.gameObject.GetComponent<SpriteRenderer>().sprite = SpriteNumber[score - 1];
    }
    // Update is called once per frame
    void Update()
    {

    }
}
