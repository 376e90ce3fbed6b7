/*
 * Property holder for one hot-pot order: its ID, name, keyword, two food strings, two material
 * strings, a spicy flag and a star count.
 */
using UnityEngine;

namespace BaseData{
	public class HotPotInfo  {

		public int OrderID           { set; get; }
		public string OrderName      { set; get; }
		public string KeyWord        { set; get; }
		public string FoodOnPlate    { set; get; }
		public string FoodEatable    { set; get; }
		public string MaterialSheng  { set; get; }
		public string MaterialShu    { set; get; }
		public bool IsSpicy          { set; get; }
		public int Stars             { set; get; }
	}
}
