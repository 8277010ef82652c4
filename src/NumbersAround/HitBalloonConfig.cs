using System.Collections.Generic;

namespace NumbersAround
{
    /// <summary>
    /// The items that carry numbers, shuffled; each is asked once. The wanted item is always the
    /// last element.
    /// </summary>
    public class HitBalloonConfig
    {
        private static List<string> ItemNames = new List<string>() { "时钟", "日历", "电话", "尺子", "车牌" };
        private static List<string> Items = new List<string>();

        /// <summary>
        /// Starts a fresh shuffled list for a new game.
        /// </summary>
        public static void NewGame()
        {
            Items = Tools.RandomSortList(ItemNames);
        }

        /// <summary>
        /// Pass true only after a right answer to drop the wanted item. Returns null once no item
        /// is left.
        /// </summary>
        public static OneItem GetItem(bool isNext)
        {
            if (isNext && Items.Count > 0)
            {
                Items.RemoveAt(Items.Count - 1);
            }
            if (Items.Count == 0)
            {
                return null;
            }
            OneItem item = new OneItem();
            item.itemName = Items[Items.Count - 1];
            return item;
        }
    }

    public class OneItem
    {
        public string itemName;
    }
}
