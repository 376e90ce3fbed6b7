/*
 * Shows a shop as locked or unlocked, and unlocks it once the player has enough coins. On Awake it
 * destroys every object tagged Alien. Start runs a coroutine that first draws the shop from the
 * default locked flag and then reads the saved flag. If the shop is still locked and Coins is at
 * least CoinsToUnlock, the coroutine moves the camera, waits 1.2 seconds, plays a particle and
 * sounds, saves the new flag and coin count, and posts UI_Coins_Refresh. InitShop then redraws the
 * shop from the final flag.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

public class UnlockShop : MonoBehaviour
{
	private void Awake()
	{
		GameObject[] array = GameObject.FindGameObjectsWithTag("Alien");
		foreach (GameObject gameObject in array)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	private void Start()
	{
		this.CheckAndUnlock();
	}

	private void CheckAndUnlock()
	{
		base.StartCoroutine(this.Start_CheckAndUnlock());
	}

	private IEnumerator Start_CheckAndUnlock()
	{
		// This call runs while IsLock still holds its default "y", so the shop is drawn locked
		// before the saved flag is read.
		this.InitShop();
		this.IsLock = GameData2.GetKaoYaIsLock();
		if (this.IsLock == "y")
		{
			int Coins = GameData2.GetCoins();
			if (Coins >= this.CoinsToUnlock)
			{
				// The camera jumps to x 13 and switches from animated parade control to drag
				// control for the unlock moment.
				this.CameraMain.transform.position = new Vector3(13f, 0f, -10f);
				this.CameraMain.GetComponent<Animator>().enabled = false;
				this.CameraMain.GetComponent<HomeDrag>().enabled = true;
				this.CameraMain.GetComponent<HomeParade>().enabled = false;
				yield return new WaitForSeconds(1.2f);
				UnityEngine.Object.Instantiate<GameObject>(this.UnlockParticle, base.gameObject.transform.position, Quaternion.identity);
				SoundManager.instance.PlaySingle(this.ClipUnlock);
				SoundManager.instance.PlayChannel2(this.ClipUnlockVoice);
				this.IsLock = "n";
				GameData2.SetKaoYaIsLock("n");
				// For example, with 25 coins and a cost of 10, both the saved coins and TotalCoins
				// become 15.
				GameData2.SetCoins(Coins - this.CoinsToUnlock);
				GameData2.TotalCoins = Coins - this.CoinsToUnlock;
				NotificationCenter.DefaultCenter().PostNotification(this, "UI_Coins_Refresh");
			}
		}
		// After an unlock, this hides the coin label and enables the blinking outline.
		this.InitShop();
		yield break;
	}

	private void InitShop()
	{
		if (this.IsLock == "y")
		{
			base.gameObject.GetComponent<SpriteRenderer>().color = this.LockColor;
			this.CoinsLabel.GetComponent<SpriteRenderer>().enabled = true;
			this.ChildOutline.GetComponent<Blink>().enabled = false;
			this.ChildOutline.GetComponent<SpriteRenderer>().enabled = false;
		}
		else
		{
			base.gameObject.GetComponent<SpriteRenderer>().color = Color.white;
			this.CoinsLabel.GetComponent<SpriteRenderer>().enabled = false;
			this.ChildOutline.GetComponent<Blink>().enabled = true;
			this.ChildOutline.GetComponent<SpriteRenderer>().enabled = true;
		}
	}

	private void Update()
	{
	}

	public Color LockColor;

	public GameObject CoinsLabel;

	public GameObject ChildOutline;

	public int CoinsToUnlock = 10;

	/// <summary>
	/// "y" means locked and "n" means unlocked, the same strings stored through GameData2.
	/// </summary>
	private string IsLock = "y";

	public AudioClip ClipUnlock;

	public AudioClip ClipUnlockVoice;

	public GameObject UnlockParticle;

	public Camera CameraMain;
}
