/*
 * A draggable egg that is dropped onto a named target to start its animation. Update records which
 * collider the mouse pressed and drags the egg toward the cursor while the button is held. On
 * release it compares collider bounds with the target's: an overlap moves the egg to TargetPos and
 * starts its Animator, otherwise the egg slides back to where it began. The coroutines set
 * dontTouchMe so that input is ignored during a move. FinishBreak posts the stage notification and
 * destroys the egg.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using Random = UnityEngine.Random;

public class Egg : MonoBehaviour
{
	//是否移动并播放动画的目标
	public Vector3 TargetPos;

	public SpriteRenderer spriteLeftEgg;
	public SpriteRenderer spriteRightEgg;

	private GameObject TargetBox;

	//拖拽目标的名称
	public string TargeName = "LargeBowl";

	public GameObject PariticleRight;

	public AudioClip ClipBreakEgg;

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

		// Looked up once by name. The target needs a PolygonCollider2D for the drop test.
		TargetBox = GameObject.Find(TargeName);
	}

	// Update is called once per frame
	void Update()
	{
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
				// Any collider under the cursor sets isMouseDown, but the name check below limits
				// the rest of Update to presses on this egg.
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
			// Bounds are axis-aligned boxes, so this tests whether the colliders' rectangles
			// overlap, not their exact shapes.
			bool rendererIsInsideBox =render.Intersects(target) ;
			Debug.Log("rendererIsInsideBox:"+rendererIsInsideBox);
			if (rendererIsInsideBox)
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
			// Zero marks the first held frame, which only records the cursor. Movement starts on
			// the next frame.
			if (lastMousePosition != Vector3.zero)
			{
				//移动到某个位置--当前位置的移动
		      Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// Each frame covers deltaTime*MoveSpeed of the gap. At 60 fps and 0.8 that is
				// about 1.3%, so the egg trails the cursor.
				float newX = Mathf.Lerp(transform.position.x, mouse.x, Time.deltaTime * MoveSpeed);
				float newY = Mathf.Lerp(transform.position.y, mouse.y, Time.deltaTime * MoveSpeed);
				transform.position = new Vector3(newX, newY, transform.position.z);

				//更改图层层次
				spriteLeftEgg.sortingOrder = 11;
				spriteRightEgg.sortingOrder = 11;

			}
			lastMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
	}

	//通知成功
	public void FinishBreak()
	{
		NotificationCenter.DefaultCenter().PostNotification(this, "Donut1Manager_LoadStage");
		Destroy(gameObject);

	}

	//TestA1OptionObject 往原始位置飞
	public void TestA1OptionObject_MoveBack()
	{
		//移动0.3s
		StartCoroutine(MoveObject(gameObject.transform.position, originalPosition, 0.3f));
	}

	//移动回原始位置
	private IEnumerator MoveObject(Vector3 startPos, Vector3 endPos, float time)
	{
		dontTouchMe = true;
		float t = 0f;
		// t can pass time on the last step, but Vector3.Lerp clamps t/time to 1, so the object
		// ends exactly at endPos.
		while (t <= time)
		{
			t += Time.deltaTime;
			transform.position = Vector3.Lerp(startPos, endPos, t / time); //插值运算
			yield return 0;
		}

		Debug.Log("移动结束" + gameObject.name);
		
		//选择结束 允许点击
		dontTouchMe = false;
		// Clearing the name makes Update ignore the egg until it is pressed again.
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
		gameObject.GetComponent<Animator>().enabled = true;
		if (ClipBreakEgg != null)
		{
			SoundManager.instance.PlaySingle(ClipBreakEgg);
		}
	}

}
