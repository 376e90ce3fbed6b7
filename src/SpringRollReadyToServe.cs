/*
 * Tints the served spring roll by frying level, applying one of nine colors from near-white to
 * dark brown once in Start.
 */
using UnityEngine;

public class SpringRollReadyToServe : MonoBehaviour {


    public Color[] Colors;

    // Use this for initialization
    void Start () {
        // Replaces any colors set in the Inspector; GameData.SpringRollFriedLevel must be 0–8. For
        // example, level 0 leaves the sprite untinted, and levels 7 and 8 give the same darkest
        // shade.
        Colors = new Color[9];

        Colors[0] = new Color(1 , 1, 1 , 1);
        Colors[1] = new Color(1, 240 / 255f, 191 / 255f, 1);
        Colors[2] = new Color(1, 233 / 255f, 160 / 255f, 1);
        Colors[3] = new Color(247 / 255f, 213 / 255f, 107 / 255f, 1);
        Colors[4] = new Color(247 / 255f, 203 / 255f, 55 / 255f, 1);
        Colors[5] = new Color(228 / 255f, 177 / 255f, 55 / 255f, 1);
        Colors[6] = new Color(211 / 255f, 156 / 255f, 0.03f, 1);
        Colors[7] = new Color(92 / 255f, 66 / 255f, 6 / 255f, 1);
        Colors[8] = new Color(92 / 255f, 66 / 255f, 6 / 255f, 1);

        gameObject.GetComponent<SpriteRenderer>().color = Colors[GameData.SpringRollFriedLevel];
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
