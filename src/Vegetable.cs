/*
 * Announces its vegetableName to the touch and blender listeners when it starts, and swaps its
 * sprite to a 1-based step, so ChangeSprite(1) shows sprSteps[0].
 */
using UnityEngine;

/// <summary>
/// File name : Vegetable.cs
/// </summary>
public class Vegetable : MonoBehaviour {

    public string vegetableName;

    public Sprite[] sprSteps;

    void Start () {
        NotificationCenter.DefaultCenter().PostNotification(this, "StaticObject_RereshWhoTouchMe", vegetableName);
        NotificationCenter.DefaultCenter().PostNotification(this, "BlenderVegetable_WhoToBlend", vegetableName);

    }
	
	void Update () {
        
	}

    public void ChangeSprite(int index){
        this.gameObject.GetComponent<SpriteRenderer>().sprite = this.sprSteps[index - 1];
    }
}
