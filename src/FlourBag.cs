/*
 * A flour bag that is dragged onto a named target and then poured through animation. Start stores
 * the home position, finds the target and plays a voice clip on channel 2. Update handles press,
 * drag and release: if the collider bounds overlap the target's on release, the bag moves to
 * TargetPos, otherwise it returns home. Reaching the target clears the clicked name, keeps input
 * locked and fires the Rotate trigger. StartRotate plays the pour sound and powder particles.
 * FinishRotate fires RotateBack and stops the single-channel sound. FinishRotateBack posts the
 * stage notification and destroys the bag.
 */
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class FlourBag : MonoBehaviour
{
	//是否移动并播放动画的目标
	public Vector3 TargetPos;
	private GameObject TargetBox;

	//拖拽目标的名称
	public string TargeName = "LargeBowl";

	public GameObject ParticlePowder;


	//Pour  ClipPourVoice
	public AudioClip ClipPour;
	public AudioClip ClipPourVoice;

	private string whowasclicked;

	//拖拽移动速度
	public float MoveSpeed = 0.8f;
	
	//是否按下鼠标
	private bool isMouseDown = false;
	
	//上一次的鼠标位置(用来判断是否在移动)--用来判断是否抬起鼠标
	private Vector3 lastMousePosition = Vector3.zero;

	//记录原始位置
	private Vector3 originalPosition = Vector3.zero;
	
	// 是否允许点击该物体--在延迟返回时 禁止点击
	private bool dontTouchMe = false;



	// Use this for initialization
	void Start()
	{
		originalPosition = gameObject.transform.position;
		NotificationCenter.DefaultCenter().AddObserver(this,"Enter");
		NotificationCenter.DefaultCenter().AddObserver(this,"Exit");

		TargetBox = GameObject.Find(TargeName);
		
		//播放声音  ClipPourVoice
		if (ClipPourVoice != null)
		{
			SoundManager.instance.PlayChannel2(ClipPourVoice);
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Set by both coroutines. While it is true every input is ignored, including releases.
		if (dontTouchMe)
		{
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

			if (hit.collider != null)
			{
				isMouseDown = true;
				// Holds the name of whatever was pressed. Presses on other objects leave this bag
				// idle because of the check below.
				whowasclicked = hit.collider.name;  //collider2D --对应的 碰撞体的名称
			}
		}

		//如果碰撞体与对象归属不一致 则return
		if (whowasclicked != gameObject.name)
		{
			return;
		}
		//抬起鼠标
		if (Input.GetMouseButtonUp(0) && isMouseDown)
		{
			isMouseDown = false;
			lastMousePosition = Vector3.zero;

			bool needReset = true;
			var box = TargetBox.GetComponent<PolygonCollider2D>();
			var render = this.gameObject.GetComponent<PolygonCollider2D>().bounds;
			var target = box.bounds;
			
			// Compares the axis-aligned bounding boxes of the two PolygonCollider2D components.
			// For example, boxes touching only at a corner still count as a drop.
			if (render.Intersects(target))
			{
				needReset = false;
				StartCoroutine(MoveToTarget(gameObject.transform.position, TargetPos, 0.3f));	
			}
           
			if (needReset)
			{
				TestA1OptionObject_MoveBack();  //拖拽回来
			}
		}

		//鼠标按下并且坐标不为空时,执行鼠标拖拽
		if (isMouseDown)
		{
			if (lastMousePosition != Vector3.zero)
			{
				//移动到某个位置--当前位置的移动
		      Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// Eases toward the cursor by deltaTime*MoveSpeed of the distance each frame, which
				// is about 1.3% at 0.8 and 60 fps.
				float newX = Mathf.Lerp(transform.position.x, mouse.x, Time.deltaTime * MoveSpeed);
				float newY = Mathf.Lerp(transform.position.y, mouse.y, Time.deltaTime * MoveSpeed);
				transform.position = new Vector3(newX, newY, transform.position.z);
				
				//更改图层层次
				var render = gameObject.GetComponent<SpriteRenderer>();
				// Raised while dragging so the bag draws over sprites with lower sorting orders.
				// Nothing here lowers it again.
				render.sortingOrder = 11;
			}
			lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
	}
	

	//TestA1OptionObject 往原始位置飞
	public void TestA1OptionObject_MoveBack()
	{
		//移动0.3s
		StartCoroutine(MoveObject(gameObject.transform.position, originalPosition, 0.3f));
	}
	
	//通知成功
	public void FinishRotateBack()
	{
		NotificationCenter.DefaultCenter().PostNotification(this, "Donut1Manager_LoadStage");
		Destroy(gameObject);

	}

	
	public void FinishRotate()
	{
		gameObject.GetComponent<Animator>().SetTrigger("RotateBack");
		// Stops the single-channel sound, which is where StartRotate plays ClipPour.
		SoundManager.instance.StopSingle();
	}

	//开始动画 并播放粒子特效
	public void StartRotate()
	{
		if (ClipPour != null)
		{
			SoundManager.instance.PlaySingle(ClipPour);
		}
		// Needs a ParticleSystem on ParticlePowder itself, not on a child.
		ParticlePowder.GetComponent<ParticleSystem>().Play();
	}

	//移动回原始位置
	private IEnumerator MoveObject(Vector3 startPos, Vector3 endPos, float time)
	{
		dontTouchMe = true;
		float t = 0f;
		// The last step can overshoot time, but Vector3.Lerp clamps at 1, so the bag lands exactly
		// on endPos.
		while (t <= time)
		{
			t += Time.deltaTime;
			transform.position = Vector3.Lerp(startPos, endPos, t / time); //插值运算
			yield return 0;
		}

		Debug.Log("移动结束" + gameObject.name);
		
		//选择结束 允许点击
		dontTouchMe = false;
		whowasclicked = string.Empty;//设置为空
	}

	//往目标位置移动
	private IEnumerator MoveToTarget(Vector3 startPos, Vector3 endPos, float time)
	{
		dontTouchMe = true; 
		float t = 0f;
		while (t <= time)
		{
			t += Time.deltaTime;
			transform.position = Vector3.Lerp(startPos, endPos, t / time); //插值运算
			yield return 0;
		}

		Debug.Log("移动结束" + gameObject.name);

		//目标为归属之后 不允许点击

		whowasclicked = string.Empty;//设置为空
		//播放动画
		gameObject.GetComponent<Animator>().SetTrigger("Rotate");
	}

}
