using UnityEngine;

/// <summary>
/// Holds a basket's accepted type and its drop point; no behaviour of its own.
/// </summary>
public class TestA63Basket : MonoBehaviour
{
    // 筐 的限制类型
    public string BasketType;


    // 做一个最开始地面上的凸起，防止小鸭子直接进入框内吗，这样会影响正常体验。
    // 这个凸起可能需要大一点
    public GameObject DropPoint;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


}
