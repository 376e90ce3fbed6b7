using UnityEngine;

public class SpringRollWrapping : MonoBehaviour 
{
	public GameObject Ingrediant1OnWrapper;
	public GameObject Ingrediant2OnWrapper;
	// Start is called before the first frame update
	void Start () 
	{
		
		InitIngrediantPos();
	}
	
	void InitIngrediantPos()
	{
		// Both pieces take positions from GameData; the fields named Piece1 are used for both
		// ingredients.
		Ingrediant1OnWrapper.transform.localPosition = GameData.Piece1Pos1;
		Ingrediant2OnWrapper.transform.localPosition = GameData.Piece1Pos2;
		
	}
	
	
	
}
