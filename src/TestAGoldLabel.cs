using UnityEngine;
using UnityEngine.UI;
public class TestAGoldLabel : MonoBehaviour {

    public Text TextGold;
    // Use this for initialization
    void Start () {
        Init();
    }

	public void Init()
    {
        // Read once at Start; Init is public so the label can be refreshed after the balance
        // changes.
        int gems = GameData2.GetCoins();
        TextGold.text = gems.ToString();
    }
	// Update is called once per frame
	void Update () {
		
	}
}
