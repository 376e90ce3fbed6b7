/*
 * A needle that is dragged over objects tagged Shop to grow their sprites to full size. Start
 * saves the home position and collects the Shop objects once. While the needle is held, Update
 * moves it toward the cursor. When NeedlePoint lies inside a Shop box collider, Update tilts the
 * needle and enlarges that box's sprite from a floor of 0.5 up to 1. Each sprite that reaches full
 * size counts once in FinishInjectCount. At four, objects tagged Ingrediant are destroyed and the
 * next stage is requested. Releasing after injecting resets the tilt and the timer and sends the
 * needle home.
 */
using System.Collections;
using UnityEngine;


public class Needle : MonoBehaviour
{
	public GameObject NeedlePoint;

	public GameObject PariticleRight;

	public AudioClip ClipBuu;

	private GameObject[] TargetBoxes;

	private string whowasclicked;

	//拖拽目标的名称
	public string TargeName = "LargeBowl";

	//拖拽移动速度
	public float MoveSpeed = 25f;
	
	//是否按下鼠标
	private bool isMouseDown = false;
	
	//上一次的鼠标位置(用来判断是否在移动)--用来判断是否抬起鼠标
	private Vector3 lastMousePosition = Vector3.zero;

	//记录原始位置
	private Vector3 originalPosition = Vector3.zero;
	
	// 是否允许点击该物体--在延迟返回时 禁止点击
	private bool dontTouchMe = false;

	//注入的完成次数
	public int FinishInjectCount = 0;
	
	public float InjectSpeed = 0.05f;

	private float injectTimeCount = 0;

	private bool Injecting = false;
	// Use this for initialization
	void Start()
	{
		originalPosition = gameObject.transform.position;
		//场景中查找所有的商店/
		TargetBoxes = GameObject.FindGameObjectsWithTag("Shop");
	}

	// Update is called once per frame
	void Update()
	{
		//判断鼠标按下的碰撞体是否与物体相等
		if (Input.GetMouseButtonDown(0) && !dontTouchMe)
		{
			var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

			if (hit.collider != null)
			{
				isMouseDown = true;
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

			// A needle released without having injected stays where it was dropped.
			if (Injecting)
			{
				transform.rotation = Quaternion.AngleAxis(0, Vector3.forward);
				injectTimeCount = 0;
				Injecting= !Injecting;
				TestA1OptionObject_MoveBack();  //拖拽回来
			}
		}

		//鼠标按下并且
		if (isMouseDown)
		{
			if (lastMousePosition != Vector3.zero)
			{
				//移动到某个位置--当前位置的移动
		      Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				// With MoveSpeed 25 at 60 fps, about 42% of the gap is covered per frame, so the
				// needle follows the cursor closely.
				float newX = Mathf.Lerp(transform.position.x, mouse.x, Time.deltaTime * MoveSpeed);
				float newY = Mathf.Lerp(transform.position.y, mouse.y, Time.deltaTime * MoveSpeed);
				transform.position = new Vector3(newX, newY, transform.position.z);
				
				foreach (var box in TargetBoxes)
				{
					var target = box.GetComponent<BoxCollider2D>();
					var render = NeedlePoint.transform.position;
					if (target.bounds.Contains(render))
					{
						var spriteRender = box.GetComponentInChildren<SpriteRenderer>();
						// The x scale is read as the fill level. Clamping lifts anything below 0.5
						// to 0.5, and a box already at 1 is skipped.
						float CurrentSizeX = Mathf.Clamp(spriteRender.transform.localScale.x,0.5f,1f) ;
						Debug.Log("CurrentSizeX:"+CurrentSizeX);
						if (CurrentSizeX >= 1)
						{
							break;
						}
						// rotation.x is a quaternion component between -1 and 1, so this runs on
						// every frame the point is inside an unfilled box.
						if (transform.rotation.x < 10f)
						{
							transform.rotation = Quaternion.AngleAxis(30, Vector3.forward);
							Injecting = true;
						}

						injectTimeCount += Time.deltaTime * InjectSpeed;
						Debug.Log("执行直射injectTimeCount"+injectTimeCount);
						
						// Growth compounds because the accumulated count is added to the current
						// scale each frame. At 60 fps with InjectSpeed 0.05 the count rises by
						// about 0.00083 per frame, so the first frame adds about 0.0004 and each
						// later frame adds more.
						float size = Mathf.Clamp(CurrentSizeX + injectTimeCount * 0.5f,0.5f,1f) ;
						spriteRender.transform.localScale = new Vector3(size,size,size);
						
						if (size >= 1)
						{
							// This is reached once per sprite, because on later frames the scale
							// reads as 1 and the box is skipped.
							FinishInjectCount += 1;
							
							SoundManager.instance.PlaySingle(ClipBuu);
						}

						if (FinishInjectCount >= 4)
						{
							// Runs on every frame the needle injects while the count is four or
							// more, not only when it first reaches four.
							GameObject[] ingredient = GameObject.FindGameObjectsWithTag("Ingrediant");
							foreach (var ingre in  ingredient)
							{
								Destroy(ingre);
							}
							
							NotificationCenter.DefaultCenter().PostNotification(this,"Donut2Manager_LoadStage");
						}

						break;
					}

				}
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
	

	//移动回原始位置
	private IEnumerator MoveObject(Vector3 startPos, Vector3 endPos, float time)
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
		gameObject.GetComponent<Animator>().enabled = true;
	}
	
}
