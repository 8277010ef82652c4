/*
 * Builds the run's item sequence: 15 non-rubbish items and 12 rubbish, 27 in all. They are put in
 * the order Tools.RandomSortList returns and handed out one by one by Next.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace EarthDefender
{
    public class ParkourConfig
    {
        private List<string> Rubbish = new List<string>() { "垃圾袋", "汽水罐", "苹果芯", "饭盒", "香蕉皮", "鱼骨", "垃圾袋", "汽水罐", "苹果芯", "饭盒", "香蕉皮", "鱼骨" };
        private List<string> Items = new List<string>() { "书包", "花盆", "蛋糕", "衣服", "闹钟", "书包", "花盆", "蛋糕", "衣服", "闹钟", "书包", "花盆", "蛋糕", "衣服", "闹钟" };
        private int index = -1;

        public ParkourConfig()
        {
            Items.AddRange(Rubbish);
            Items = Tools.RandomSortList(Items);
        }

        public string Next()
        {
            index++;
            if (index < Items.Count)
            {
                return Items[index];
            }
            else
            {
                // After the last item every call returns null, which Rubbish treats as the end.
                return null;
            }
        }

        /// <summary>
        /// Membership is by name, so duplicates in the list do not matter.
        /// </summary>
        public bool IsRubbish(string Name)
        {
            return Rubbish.Contains(Name);
        }

        public int GetItemCount()
        {
            return Items.Count;
        }
    }

}
