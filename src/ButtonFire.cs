/*
 * A burner switch that, once enabled, turns the frying off with one click and awards the score.
 * Awake subscribes to two notifications: one lets the button be clicked, and the other turns on
 * its ZoomInOut component. Start looks up the two fried objects by name. A click while canHit is
 * set stops the sound, both particle systems and both Fried components. It also swaps in the off
 * sprite, posts three UI notifications and adds the score.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ButtonFire : MonoBehaviour
{
	public Sprite SpriteButtonOff;
	public String ObectName1;
	public String ObectName2;
	public GameObject ParticleFire;
	public GameObject ParticleBubble;
	public GameObject Halo;
	public AudioClip ClipButton;
	
	private GameObject GameObject1;
	private GameObject GameObject2;
	
	/// <summary>
	/// Stays false until the ButtonFire_EnableCanHit notification arrives, so clicks before that do
	/// nothing.
	/// </summary>
	private bool canHit = false;
	// Use this for initialization
	
	private void Awake()
	{
		//关闭按钮
		NotificationCenter.DefaultCenter().AddObserver(this, "ButtonFire_TurnItOff");
		NotificationCenter.DefaultCenter().AddObserver(this, "ButtonFire_EnableCanHit");
	}

	private void ButtonFire_EnableCanHit()
	{
		canHit = true;
	}

	void Start () {
		// Found by name in Start, so objects with these names must already be in the scene. The
		// StopFried calls on a click use these references.
		GameObject1 = GameObject.Find(ObectName1);
		GameObject2 = GameObject.Find(ObectName2);

	}

	//订阅
	private void ButtonFire_TurnItOff()
	{
		gameObject.GetComponent<ZoomInOut>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {

		if (Input.GetMouseButtonDown(0))
		{
			// A zero-direction ray tests only the point under the cursor. The hit is matched to
			// this button by GameObject name, so another object with the same name would also
			// trigger it.
			var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

			if (hit.collider != null && hit.collider.name == gameObject.name)
			{
				//判断是否可以点击
				if (canHit)
				{
					//停止当前的滋滋的声音的播放,因为滋滋的声音是loop,然后播放一个叮当的声音
					SoundManager.instance.StopSingle();
					//隐藏上方的小球进度条
					NotificationCenter.DefaultCenter().PostNotification(this,"UI_FriedPercentage_Hide");
					//隐藏上方的进度条
					NotificationCenter.DefaultCenter().PostNotification(this,"UI_CountDown_Hide");
					//显示下一步
					NotificationCenter.DefaultCenter().PostNotification(this,"UI_Next_Show");
					//改图片为关
					gameObject.GetComponent<SpriteRenderer>().sprite = SpriteButtonOff;
					// The scale is set to 1 so the off sprite shows at unit size, whatever scale
					// the button had at the click.
					gameObject.transform.localScale = new Vector3(1, 1, 1);
					//关闭缩放的脚本
					gameObject.GetComponent<ZoomInOut>().enabled = false;
					//关闭燃烧的粒子
					ParticleFire.GetComponentInChildren<ParticleSystem>().Stop();
					//关闭bubble粒子
					ParticleBubble.GetComponentInChildren<ParticleSystem>().Stop();
					//关闭碰撞器
					gameObject.GetComponent<BoxCollider2D>().enabled = false;
					//关闭halo
					Halo.GetComponent<Animator>().enabled = false;
					// Stops both rolls' frying, so the fry level is the one reached at this click.
					GameObject1.GetComponent<Fried>().StopFried();
					GameObject2.GetComponent<Fried>().StopFried();
					//这里是AddScore2 使用了两倍加成--因为这两个prefab放在不同的文件夹
					int score = GameData2.GetScoreByLevel(GameData2.SpringRollFriedLevel);
					Vector3 position = new Vector3(gameObject.transform.position.x,gameObject.transform.position.y,-9);
					GameObject tips = (GameObject)Instantiate(Resources.Load("AddScore2"), position , Quaternion.identity);
					string prefabName = tips.name.Replace("(Clone)", "");
					tips.GetComponent<AddScore2>().SetScore(score);
					//加分了！
					GameData2.Score += score*2;
					GameData2.Piece1Score += score;
					GameData2.Piece2Score += score;
					if (ClipButton != null)
					{
						SoundManager.instance.PlaySingle(ClipButton);
					}
				}
				
				return;
			}
		}
	}
}
