/*
 * Advances a board animation one stage per DecorationBoard_UpdateStep notification and, on the
 * third, finishes the piece: it reveals the burger top, plays sparks and a sound, halves
 * Piece3Score, refreshes the hearts UI and loads the StreakEat scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.SceneManagement;

public class DecorationBoard : MonoBehaviour {

	public GameObject BurgerTop;
	public GameObject SparkParticle;
	public AudioClip ClipSpark;
	
	private Animator animator;
	/// <summary>
	/// Counts notifications received; it starts at 1 and keeps rising after 3, at which point
	/// further notifications do nothing.
	/// </summary>
	private int step = 1;
	
	void Awake () {
		NotificationCenter.DefaultCenter().AddObserver(this, "DecorationBoard_UpdateStep");
	}

	// Use this for initialization
	void Start () {
		GameData2.PieceNumber = 3;

		animator = gameObject.GetComponent<Animator>();
	}
	
	void DecorationBoard_UpdateStep ()
	{
		if (step == 1) {
			animator.SetTrigger("BoardStep2");
		}else if (step == 2){
			animator.SetTrigger("BoardStep3");
		}else if (step == 3){
			StartCoroutine (StartFinish());
		}

		step ++;
	}

	IEnumerator StartFinish ()
	{
		animator.SetTrigger("BoardExit");

		yield return new WaitForSeconds(0.8f);

		BurgerTop.GetComponent<SpriteRenderer>().enabled = true;

		Instantiate(SparkParticle);
		
		SoundManager.instance.PlaySingle(ClipSpark);
		
		// RoundToInt rounds halves to even: a score of 5 becomes 2.5 and then 2, while 7 becomes
		// 3.5 and then 4.
		GameData2.Piece3Score = Mathf.RoundToInt(GameData2.Piece3Score/2f);

		NotificationCenter.DefaultCenter().PostNotification(this, "UI_Heart_UpdateHeart");

		yield return new WaitForSeconds(2.5f);

		SceneManager.LoadScene("StreakEat");
	}

	// Update is called once per frame
	void Update () {

	}
}
