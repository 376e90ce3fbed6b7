using UnityEngine;

public class UI_Menu : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }
    private void InitMenu()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// With only UnityEngine imported, Object here is UnityEngine.Object, not System.Object.
    /// </summary>
    public void OnClick(Object go)
    {
    }
}
