/*
 * Alternates the SpriteRenderer between ChangeSprite[0] and ChangeSprite[1]. It counts attackTimer
 * down from attackTime (2 seconds) and swaps the sprite each time the timer reaches zero.
 */
using UnityEngine;

public class A33ChangeSprite : MonoBehaviour {
    public float attackTimer;
    public float attackTime;

    public Sprite[] ChangeSprite;

    private int currentSpriteIndex = 0;

    void Start() {
        attackTimer = 0f;
        attackTime = 2f;
    }

    // Update is called once per frame
    void Update() {
        // Clamping to zero lets the exact equality test below fire even when the countdown
        // overshoots past zero.
        if (attackTimer > 0) attackTimer -= Time.deltaTime;
        if (attackTimer < 0) attackTimer = 0f;

        if (attackTimer == 0.0f) {
            this.gameObject.GetComponent<SpriteRenderer>().sprite = ChangeSprite[currentSpriteIndex];
           
            if (currentSpriteIndex == 1) {
                currentSpriteIndex = 0;
            } else if (currentSpriteIndex == 0) {
                currentSpriteIndex = 1;
            }

            attackTimer = attackTime;
        }
    }
}
