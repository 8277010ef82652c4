using UnityEngine;
using System.Collections.Generic;

namespace AnimalAround
{
    public class FeedAnimalConfig
    {
        /// <summary>
        /// The world x of the three food slots, left to right; a raised hand's extend 0, 1 or 2
        /// picks one.
        /// </summary>
        public static List<Vector3> FoodPositions = new List<Vector3>() { new Vector3(-400, 0), new Vector3(0, 0), new Vector3(400, 0) };

        //食物对应的动物
        private static Dictionary<string, string> Animals = new Dictionary<string, string>()
        {
            { "蚊子", "青蛙" }, { "骨头", "小狗" }, { "老鼠", "小猫" }, { "棒棒糖", "小熊" }, { "花", "蜜蜂" }
        };

        /// <summary>
        /// The name of the animal collider that the food must touch.
        /// </summary>
        public static string GetAnimal(string food)
        {
            string animal;
            Animals.TryGetValue(food, out animal);
            return animal;
        }
    }
}
