/*
 * Four-stage variant of the board: three notifications move the animation through BoardStep2 to
 * BoardStep4, and the fourth finishes. Finishing reveals the burger top with sparks and a sound
 * and divides Piece2Score by three. After a pause it sets Piece3Score from the order's choices,
 * refreshing the hearts UI after each score change, and then loads EatSandwich.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.SceneManagement;

public class DecorationBoard2 : MonoBehaviour {

	public GameObject BurgerTop;
	public GameObject SparkParticle;
	public AudioClip ClipSpark;

	private Animator animator;
	private int step = 1;

	void Awake () {
		NotificationCenter.DefaultCenter().AddObserver(this, "DecorationBoard_UpdateStep");
	}

	// Use this for initialization
	void Start () {
		animator = gameObject.GetComponent<Animator>();
	}

	void DecorationBoard_UpdateStep ()
	{
		if (step == 1) {
			animator.SetTrigger("BoardStep2");
		}else if (step == 2){
			animator.SetTrigger("BoardStep3");
		}else if (step == 3){
			animator.SetTrigger("BoardStep4");
		}else if (step == 4){
			StartCoroutine (StartFinish());
		}
		
		step ++;
	}

	IEnumerator StartFinish ()
	{
		animator.SetTrigger("BoardExit2");
		
		yield return new WaitForSeconds(0.8f);

		BurgerTop.GetComponent<SpriteRenderer>().enabled = true;
		
		Instantiate(SparkParticle);
		
		SoundManager.instance.PlaySingle(ClipSpark);
		
		// For example, 7 / 3 = 2.33 rounds to 2, and 8 / 3 = 2.67 rounds to 3.
		GameData2.Piece2Score = Mathf.RoundToInt(GameData2.Piece2Score/3f);
		
		NotificationCenter.DefaultCenter().PostNotification(this, "UI_Heart_UpdateHeart");

		yield return new WaitForSeconds(3.5f);

		// Piece3Score is replaced, not added to, by the choice-based score after the 3.5 second
		// pause.
		GameData2.Piece3Score = GetStep4Score();

		NotificationCenter.DefaultCenter().PostNotification(this, "UI_Heart_UpdateHeart");

		yield return new WaitForSeconds(4f);
		
		SceneManager.LoadScene("EatSandwich");
	}
	
	/// <summary>
	/// Scores GameData2's four step choices against the current order: 1 point each for the bun,
	/// topping and sauce, and 2 for the meat, with 1 still given for the wrong meat. Pork ranges
	/// from 1 to 5; for example, choices 1, 1, 1, 2 give 1 + 1 + 1 + 0 = 3. An order ID other than
	/// 1 or 2 scores 0.
	/// </summary>
	int GetStep4Score(){
		int step4Score = 0;

		// Pork
		if (GameData2.CurrentOrderID == 1) {

			if (GameData2.Step1Choice == 1){
				// Correct Bun
				
				step4Score += 1; 
			}else{
				// Wrong Bun
			}
			
			if (GameData2.Step2Choice == 2){
				// Correct Pork
				
				step4Score += 2; 
			}else{
				// Wrong Pork
				
				step4Score += 1;
			}
			
			if (GameData2.Step3Choice == 1){
				// Correct Toping
				
				step4Score += 1; 
			}else{
				// Wrong Toping
			}
			
			if (GameData2.Step4Choice == 1){
				// Correct Sauce
				
				step4Score += 1; 
			}else{
				// Wrong Sauce
			}
		
		// Beef
		}else if (GameData2.CurrentOrderID == 2) {
			
			if (GameData2.Step1Choice == 2){
				// Correct Bun
				
				step4Score += 1; 
			}else{
				// Wrong Bun
			}
			
			if (GameData2.Step2Choice == 1){
				// Correct Beef
				
				step4Score += 2; 
			}else{
				// Wrong Beef
				
				step4Score += 1;
			}
			
			if (GameData2.Step3Choice == 2){
				// Correct Toping
				
				step4Score += 1; 
			}else{
				// Wrong Toping
			}
			
			if (GameData2.Step4Choice == 2){
				// Correct Sauce
				
				step4Score += 1; 
			}else{
				// Wrong Sauce
			}
		}
		
		return step4Score;
	}

	// Update is called once per frame
	void Update () {
		
	}
}
