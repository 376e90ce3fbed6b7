using UnityEngine;

/// <summary>
/// File name : TakeOrder.cs
/// 顾客点单
/// </summary>
public class TakeOrder : MonoBehaviour {

    public GameObject FloatingOrder;
    public GameObject FloatingFlavor;

    void Start () {
		
	}
	
	void Update () {
		
	}
}
