/*
 * Supplies rounds for the drive-monster game. It keeps a queue of five correct items with matching
 * tips and a pool of eleven distractors. Each GetOneAction call either repeats the head item or,
 * after a correct answer, drops it first. It then draws two distinct distractors and shuffles the
 * three names with Tools.RandomSortList.
 */
using UnityEngine;
using System.Collections.Generic;

//驱赶年兽配置
namespace SpringFestival
{
    public class DriveMonsterGameConfig
    {
        //对的物品
        List<string> CorrectItems = new List<string>() { "春联", "门神", "春联", "门神", "鞭炮" };
        //提示
        List<string> Tips = new List<string>() { "请小朋友选择：春联", "请小朋友选择：门神", "请小朋友选择：春联", "请小朋友选择：门神", "请小朋友选择：鞭炮" };

        //混乱的物品
        List<string> MixItems = new List<string>()
        { "天鹅", "拖鞋", "梨子", "棒棒糖", "炸弹", "苹果", "西瓜", "路障", "金元宝", "蜗牛", "香蕉皮" };

        /// <summary>
        /// 下一个按钮
        /// </summary>
        /// <param name="isNext">是否正确</param>
        /// <returns>下一个正确物品，混乱物品</returns>
        public OneAction GetOneAction(bool isNext)
        {
            // The Count == 1 check returns before RemoveAt can empty the list, so this branch is
            // reached only if CorrectItems starts empty.
            if (CorrectItems.Count == 0)
            {
                return null;
            }
            if (isNext)
            {
                // For example, after the fifth item "鞭炮" is answered correctly only one entry
                // remains, so null ends the sequence.
                if (CorrectItems.Count == 1)
                {
                    return null;
                }
                else
                {
                    // CorrectItems and Tips are trimmed together and both read at index 0, so they
                    // must keep the same length.
                    CorrectItems.RemoveAt(0);
                    Tips.RemoveAt(0);
                }
            }

            string correctItem = CorrectItems[0];

            string mixItem1 = GetMix1(correctItem);
            string mixItem2 = GetMix2(correctItem, mixItem1);
            OneAction one=new OneAction();
            one.CorrectItem = correctItem;
            one.Tips = Tips[0];
            one.RandomItem.Add(correctItem);
            one.RandomItem.Add(mixItem1);
            one.RandomItem.Add(mixItem2);
            one.RandomItem = Tools.RandomSortList<string>(one.RandomItem);

            return one;
        }

        private string GetMix1(string Correct)
        {
            while (true)
            {
                // Retries until the draw differs from the correct item. No correct item appears in
                // MixItems, so the first draw is accepted.
                string mix1 = MixItems[new System.Random().Next(0, MixItems.Count)];
                if (mix1 != Correct)
                {
                    return mix1;
                }
            }
        }

        private string GetMix2(string Correct,string Mix1)
        {
            while (true)
            {
                string mix2 = MixItems[new System.Random().Next(0, MixItems.Count)];
                // Retries until the draw also differs from the first distractor, so the three
                // names shown are distinct.
                if (mix2 != Correct&&mix2!=Mix1)
                {
                    return mix2;
                }
            }
        }
    }

    /// <summary>
    /// Data for one round: RandomItem receives the correct item and two distractors before
    /// shuffling, and DriveMonster reads it by panel index 0 to 2.
    /// </summary>
    public class OneAction
    {
        public string CorrectItem;
        public string Tips;

        public List<string> RandomItem = new List<string>();
    }
}
