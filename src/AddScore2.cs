using UnityEngine;

public class AddScore2 : MonoBehaviour
{
    public TextMesh text1;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void SetScore(int score)
    {
        // Removes itself 2 seconds after being shown.
        Destroy(this.gameObject, 2);
        this.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector3.up * 80);
        // A score of 5 shows as "+5".
        text1.text = "+"+ score.ToString();
    }
}
