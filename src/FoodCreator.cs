using UnityEngine;

public class FoodCreator : MonoBehaviour
{
    public GameObject SpringRoll1, SpringRoll2, BaoZi1, BaoZi2;
    void Start()
    {

        GameObject item1 = null;
        GameObject item2 = null;

        // Restaurant 0 serves spring rolls, and every other index serves bao zi.
        if (GameData.RestaurantIndex == 0)
        {
            item1 = SpringRoll1;
            item2 = SpringRoll2;
            

        }
        else if (GameData.RestaurantIndex == 1)
        {
            item1 = BaoZi1;
            item2 = BaoZi2;
            

        }else{
			item1 = BaoZi1;
            item2 = BaoZi2;
		}
        // Puts a copy of each on the plate, stripping the suffix Unity adds to instantiated copies,
        // so name lookups see the plain name.
        item1 = Instantiate(item1);
        item2 = Instantiate(item2);
        item1.name = item1.name.Replace("(Clone)", "");
        item2.name =item2.name.Replace("(Clone)","");


    }

    // Update is called once per frame
    void Update()
    {

    }
}
