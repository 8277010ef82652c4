/*
 * Lists, in order, the props each flower needs; OperateAnimation reads it through its step index.
 */
using UnityEngine;
using System.Collections.Generic;

namespace FlowerBlossom
{
    public class PlantFlowerConfig
    {
        public static List<string> FlowerGrowStep = new List<string>() { "种子", "水壶", "水壶", "肥料", "杀虫剂" };

    }
}
