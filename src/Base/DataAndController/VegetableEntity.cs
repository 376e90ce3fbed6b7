/*
 * Serializable record pairing a vegetable's name with three sprites and one material.
 */
using UnityEngine;

namespace Base.DataAndController
{
    [System.Serializable]
    public class VegetableEntity
    {
        public string VegetableName;
        public Sprite VegetableSprite1;
        public Sprite VegetableSprite2;
        public Sprite VegetableSprite3;
        public Material VegetableMaterial;
    }
}
