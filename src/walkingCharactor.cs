/*
 * Walks a character horizontally to a shop's x and loads that shop's scene on arrival.
 * WalkIntoShop stops the rigidbody, flips the sprite if the shop lies behind it, and starts Walk.
 * Walk eases x with SmoothStep over about one second.
 */
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public class walkingCharactor : MonoBehaviour
{
	private void Start()
	{
	}

	public void WalkIntoShop(float posShopX, string shopName)
	{
		base.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		if (this.facingLeft)
		{
			// For example, a left-facing character at x 2 with the shop at 5 gets 2 - 5 = -3,
			// which is not above 0, so isPass is true and it flips.
			this.isPass = !(base.transform.position.x - posShopX > 0f);
		}
		else
		{
			this.isPass = (base.transform.position.x - posShopX > 0f);
		}
		if (this.isPass)
		{
			this.Flip();
		}
		base.StartCoroutine(this.Walk(base.gameObject.transform.position.x, posShopX, 1f, shopName));
	}

	private IEnumerator Walk(float startX, float endX, float speed, string shopName)
	{
		float timeCounter = 0f;
		while (timeCounter < 1f)
		{
			timeCounter += Time.deltaTime * speed;
			base.transform.position = new Vector3(Mathf.SmoothStep(startX, endX, timeCounter), base.transform.position.y, base.transform.position.z);
			// SmoothStep brings x within 0.1 units near the end, so the scene can load before
			// timeCounter reaches 1.
			if (Vector3.Distance(base.transform.position, new Vector3(endX, base.transform.position.y, base.transform.position.z)) < 0.1f)
			{
				GameData2.CurrentCharactorIndex = this.charactorIndex;
				SceneManager.LoadScene(shopName);
			}
			yield return 0;
		}
		yield break;
	}

	public void Flip()
	{
		Vector3 localScale = base.transform.localScale;
		// Negating the x scale mirrors the sprite without moving it.
		localScale.x *= -1f;
		base.transform.localScale = localScale;
	}

	private void Update()
	{
	}

	public int charactorIndex;

	public bool facingLeft;

	private bool isPass;
}
