/*
 * Plain property holders: CookingInfo carries one order's ID, name, five step strings, material,
 * lock flag, star count and final sprite, and CookingObject pairs an object name with a start
 * position.
 */
using UnityEngine;

namespace BaseData{
	public class CookingInfo  {

		public int OrderID           { set; get; }
		public string OrderName      { set; get; }
		public string Step1          { set; get; }
		public string Step2          { set; get; }
		public string Step3          { set; get; }
		public string Step4          { set; get; }
		public string Step5          { set; get; }
		public string Material       { set; get; }
		public bool IsLock           { set; get; }
		public int Stars             { set; get; }
		public string FinalSprite    { set; get; }
	}

    public class CookingObject
    {
        public string ObjectName { set; get; }
        public Vector3 StartPosition { set; get; }
    }
}
