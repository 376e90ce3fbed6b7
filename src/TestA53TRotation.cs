/*
 * Rotates a placed piece through AngelList on each double click and reports when it matches its
 * target. Every instance raycasts on each press, and only the object whose name was hit reacts. A
 * double click applies the next angle about the z axis and compares quaternion z components with
 * TargetAngel. On a match, it sets Condition2Meeted, posts TestA53GameManager_Check with this
 * piece, and stops taking input.
 */
using UnityEngine;

public class TestA53TRotation : MonoBehaviour
{
    public float[] AngelList;
    /// <summary>
    /// Set by TestA53T from the target's quaternion z component, not an angle in degrees.
    /// </summary>
    public float TargetAngel;
    private int AngelIndex = 0;

    public bool Condition2Meeted = false;

    private bool canDoubleClick = true;

    // 声明一个变量用于检测双击，记录点击时间，GetMouseDownTime
    double t1, t2;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!canDoubleClick)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit2D hit2D = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            if (hit2D.collider != null)
            {
                if (hit2D.transform.name == gameObject.transform.name)
                {
                    t2 = Time.realtimeSinceStartup;
                    print("点击到了" + transform.name);
                    // 如果两次点击时间<0.5秒，证明收到了双击事件
                    if (t2 - t1 < 0.5)    // 双击间隔
                    {
                        print("双击" + transform.name);

                        // Wraps the index before use: with three angles, index 3 becomes 0.
                        // AngelList needs at least one entry.
                        if (AngelIndex >= AngelList.Length)
                        {
                            AngelIndex = 0;
                        }
                        // 设置旋转角度
                        gameObject.transform.rotation = Quaternion.AngleAxis((AngelList[AngelIndex]), Vector3.forward);

                        // The check runs after the new rotation is applied, so it tests the angle
                        // just chosen.
                        if (CheckMeet())
                        {
                            Condition2Meeted = true;

                            NotificationCenter.DefaultCenter().PostNotification(this, "TestA53GameManager_Check", gameObject);

                            canDoubleClick = false;
                        }

                        AngelIndex += 1;

                        return;
                    }

                    t1 = t2;
                }
            }
        }
    }

    private bool CheckMeet()
    {
        // Both sides are quaternion z components, which must agree within 0.000001.
        if (Mathf.Abs(gameObject.transform.rotation.z - TargetAngel) <= 0.000001)
        {
            Debug.Log("符合");
            return true;
        }

        Debug.Log("不符合");
        return false;
    }
}
