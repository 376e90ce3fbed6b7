/*
 * Runs a timed blend when BlenderVegetable_StartBlend is posted. It plays a landing sound, then a
 * blend sound with particles tinted by vegetableMaterial. Next it steps the named vegetable and
 * bowl together through sprite stages 1 to 3, one second apart. Finally it destroys the vegetable,
 * stops the particles and posts MethodName so another listener can carry on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
//蔬菜葉成為醬汁
public class BlenderVegetable : MonoBehaviour {

	// Use this for initialization
	public GameObject particleOutlet;
    public string vegetableName;
    public string bowlName;
    public string MethodName;
    public Material vegetableMaterial;

    public AudioClip clipBlend;
    public AudioClip clipLand;

    GameObject goVegetable;
	GameObject goBowl;

	void Start () {
		// Both objects are looked up only once, here, so a name that BlenderVegetable_WhoToBlend
		// sets after Start does not change goVegetable.
		goVegetable = GameObject.Find (vegetableName);
		goBowl = GameObject.Find (bowlName);
		particleOutlet.GetComponent<ParticleSystem> ().GetComponent<Renderer> ().material = vegetableMaterial;
	}

    void Awake()
    {
        NotificationCenter.DefaultCenter().AddObserver(this, "BlenderVegetable_StartBlend");
        NotificationCenter.DefaultCenter().AddObserver(this, "BlenderVegetable_WhoToBlend");
    }

    void BlenderVegetable_WhoToBlend(Notification noti)
    {
        vegetableName = (string)noti.data;
    }

    void BlenderVegetable_StartBlend()
    {
        StartCoroutine(starBlend());
    }

    IEnumerator starBlend()
	{
        SoundManager.instance.PlaySingle (clipLand);

		yield return new WaitForSeconds (0.5f);

        SoundManager.instance.PlaySingle(clipBlend);

        particleOutlet.GetComponent<ParticleSystem>().Play();

		yield return new WaitForSeconds(1f);

		goVegetable.GetComponent<Vegetable>().ChangeSprite(1);
		goBowl.GetComponent<BlenderBowl>().ChangeSprite(1);

		yield return new WaitForSeconds(1f);

		goVegetable.GetComponent<Vegetable>().ChangeSprite(2);
		goBowl.GetComponent<BlenderBowl>().ChangeSprite(2);

		yield return new WaitForSeconds(1f);

		goVegetable.GetComponent<Vegetable>().ChangeSprite(3);
		goBowl.GetComponent<BlenderBowl>().ChangeSprite(3);

		yield return new WaitForSeconds(1f);
        // Stage 3 stays on screen for a full second before the vegetable is removed and MethodName
        // is posted.
        Destroy(goVegetable);

        particleOutlet.GetComponent<ParticleSystem>().Stop();
        NotificationCenter.DefaultCenter().PostNotification(this, MethodName);
    }

    // Update is called once per frame
    void Update () {
	}
}
