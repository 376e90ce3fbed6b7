/*
 * Runs endless rounds of spawning. Each round plays a random voice clip, spawns a countdown, then
 * spawns random CategoryObjects prefabs every Intervals[Step] seconds until
 * "CategoryObjectEmiter_Correct" notifications raise count to Counts[Step]. Then Step advances,
 * wrapping to 0 after five rounds, and count resets. A celebration effect follows, every remaining
 * "Ingrediant" object is destroyed, and the next round starts.
 */
using UnityEngine;
using System.Collections;

public class CategoryObjectEmiter : MonoBehaviour 
{
	public GameObject[] CategoryObjects;
	
	/// <summary>
	/// Intervals and Counts are indexed by Step, which runs from 0 to 4, so both need at least five
	/// entries.
	/// </summary>
	public float[] Intervals;
	public int[] Counts;
	public GameObject ParticleCelebrate;
	
	public bool Pause = false;
	
	int count = 0;
	
	public AudioClip[] ClipsLetsLearnMore;
	
	int Step = 0;
	public GameObject CountDown;
	
	
	
	// Use this for initialization
	void Start () 
	{
		StartCoroutine (Start_CreateOneByOne());
	}
	
	void Awake()
	{
		NotificationCenter.DefaultCenter().AddObserver (this, "CategoryObjectEmiter_CreateOneByOne");
		NotificationCenter.DefaultCenter().AddObserver (this, "CategoryObjectEmiter_Correct");
	}
	
	void CategoryObjectEmiter_Correct()
	{
		count ++;
	}
	
	void CategoryObjectEmiter_CreateOneByOne()
	{
		StartCoroutine (Start_CreateOneByOne());
	}
	
	IEnumerator Start_CreateOneByOne()
	{
		
		
		SoundManager.instance.PlayChannel2(ClipsLetsLearnMore[Random.Range(0, ClipsLetsLearnMore.Length)]);
		
		Instantiate(CountDown, gameObject.transform.position, Quaternion.identity);
		
		yield return new WaitForSeconds(0.8f);
			
		// The count is checked before each wait, so a correct answer that arrives during a wait
		// still lets one more object spawn.
		while(count < Counts[Step])
		{
			yield return new WaitForSeconds(Intervals[Step]);
					
			GameObject g = Instantiate(CategoryObjects[Random.Range(0, CategoryObjects.Length)]) as GameObject;
			// Appends the current tick count so that spawned copies get differing names.
			// FruitDropping compares these names with notification payloads and finds objects with
			// GameObject.Find.
			g.name = g.name + System.DateTime.Now.Ticks.ToString();	
		}
		
		Step ++;
		count = 0;
		
		
	
		
		 if(Step >= 5)
		{
			Step = 0;
		}
		
		Instantiate(ParticleCelebrate, gameObject.transform.position, Quaternion.identity);
		yield return new WaitForSeconds(1f);
		
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Ingrediant");
		foreach(GameObject go in gos)
		{
			Destroy(go);
		}
		
		CategoryObjectEmiter_CreateOneByOne();
	}
	
	

	
	
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
