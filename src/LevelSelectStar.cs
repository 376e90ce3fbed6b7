/*
 * Shows each level's earned stars on the level select screen by swapping the sprites of three
 * child images in each entry. Start loads the level data when the shared list is still null, then
 * a coroutine waits until the list has entries and paints one entry per element of LevelList,
 * taking the star count from the list at the same index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;


public class LevelSelectStar : MonoBehaviour {

    /// <summary>
    /// Entries are matched to GameData2.ListIQ by index, so the list needs at least as many
    /// elements as this array.
    /// </summary>
    public GameObject[] LevelList;
    public Sprite GoldSprite;
    public Sprite SilverSprite;
    // Use this for initialization
    void Start () {

        if (GameData2.ListIQ == null)
        {

            HelperXML2.LoadXMLData();
        }

        StartCoroutine(Start_Init());
    }



    IEnumerator Start_Init()
    {
        // Rechecks every 0.1 s, so the loop keeps waiting while the list is null or still empty.
        while (GameData2.ListIQ == null || GameData2.ListIQ.Count <= 0)
        {
            yield return new WaitForSeconds(.1f);
            Debug.Log("Start_Init等了一次");
        }
        for (int i = 0; i < LevelList.Length; i++)
        {
           int numb = GameData2.ListIQ[i].Star;

            Image[] Children = LevelList[i].GetComponentsInChildren<Image>();
            List<Image> ChildrenList = new List<Image>(Children);
            // Images are found by name; First() throws when an entry has no image with one of
            // these three names.
            IEnumerable<Image>  star01Images = ChildrenList.Where(img => img.name == "Star_01");
            IEnumerable<Image> star02Images = ChildrenList.Where(img => img.name == "Star_02");
            IEnumerable<Image> star03Images = ChildrenList.Where(img => img.name == "Star_03");

            Image star01Img, star02Image, star03Image;

            star01Img = star01Images.First();
            star02Image = star02Images.First();
            star03Image = star03Images.First();

            // A count of 1 to 3 turns that many stars gold from the left, and any other value,
            // such as 0, leaves all three silver; for example 2 gives gold, gold, silver.
            if (numb==1)
            {
                
                star01Img.GetComponent<Image>().sprite = GoldSprite;

                star02Image.GetComponent<Image>().sprite = SilverSprite;
                star03Image.GetComponent<Image>().sprite = SilverSprite;
            }else if (numb == 2)
            {
                star01Img.GetComponent<Image>().sprite = GoldSprite;
                star02Image.GetComponent<Image>().sprite = GoldSprite;

                star03Image.GetComponent<Image>().sprite = SilverSprite;
                
            }
            else if (numb == 3)
            {
                star01Img.GetComponent<Image>().sprite = GoldSprite;
                star02Image.GetComponent<Image>().sprite = GoldSprite;

                star03Image.GetComponent<Image>().sprite = GoldSprite;
            }
            else
            {
                star01Img.GetComponent<Image>().sprite = SilverSprite;
                star02Image.GetComponent<Image>().sprite = SilverSprite;

                star03Image.GetComponent<Image>().sprite = SilverSprite;
            }

        }

    }

	// Update is called once per frame
	void Update () {
		
	}
}
