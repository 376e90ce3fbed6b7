using UnityEngine;

/// <summary>
/// 动物表情于动作的逻辑
/// </summary>
public class Expression : MonoBehaviour
{
    public Sprite[] GroomySprite;//生气
    public Sprite[] HappySprite;//开心
    public Sprite[] AngrySprite;//失望
    public GameObject Animal;//动物

    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// 真正删除动物gameobject的地方
    /// </summary>
    public void SelfDestoy()
    {
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Only scores 1, 2 and 3 change the face. Any other value leaves the current sprite.
    /// CurrentCharactorIndex must be a valid index in all three arrays.
    /// </summary>
    public void SetExpression(int score)
    {
        if (score == 3)
        {
            Animal.GetComponent<SpriteRenderer>().sprite = HappySprite[GameData2.CurrentCharactorIndex];
        }
        else if (score == 2)
        {
            Animal.GetComponent<SpriteRenderer>().sprite = GroomySprite[GameData2.CurrentCharactorIndex];

        }
        else if (score == 1)
        {
            Animal.GetComponent<SpriteRenderer>().sprite = AngrySprite[GameData2.CurrentCharactorIndex];//失望
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
