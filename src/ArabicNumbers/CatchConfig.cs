/*
 * Supplies the rounds of the number-catching game. A pool holding each digit 0–9 twice is passed
 * once through Tools.RandomSortList, and each round takes the pool's last item as the correct
 * number plus two different distractor digits. GetCatch is called with isNext true only after a
 * correct answer, which drops the last item before reading the next one; otherwise the same
 * correct number is served again with fresh distractors. A null from GetCatch means the pool is
 * used up, so 20 correct answers end the game.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ArabicNumbers
{
    public class CatchConfig
    {
        /// <summary>
        /// Twenty entries; the last entry in the list is always the current round's answer.
        /// </summary>
        private List<int> Numbers = new List<int>()
        {
            0,0,1,1,2,2,3,3,4,4,5,5,6,6,7,7,8,8,9,9
        };

        public CatchConfig()
        {
            Numbers = Tools.RandomSortList(Numbers);
        }

        public OneCatch GetCatch(bool isNext)
        {
            if (Numbers.Count == 0)
            {
                return null;
            }
            if (isNext)
            {
                if (Numbers.Count == 1)
                {
                    return null;
                }
                else
                {
                    // Drops the number just answered. With one item left, a further correct answer
                    // returns null instead, so this code never empties the list: after 19 removals
                    // the last digit is served, and the next correct answer ends the game.
                    Numbers.RemoveAt(Numbers.Count - 1);
                }
            }
            int CorrectNum = Numbers[Numbers.Count - 1];

			// The distractors differ from the answer and from each other, so the three choices are
			// always distinct digits.
			int Error1 = GetErrorNum1(CorrectNum);
			int Error2 = GetErrorNum2(CorrectNum,Error1);

            OneCatch catchF = new OneCatch();
            catchF.CorrectNumber = CorrectNum;
            catchF.RandomNumber.Add(CorrectNum);
            catchF.RandomNumber.Add(Error1);
            catchF.RandomNumber.Add(Error2);
            catchF.RandomNumber = Tools.RandomSortList(catchF.RandomNumber);

            return catchF;
        }

        static int GetErrorNum1(int CorrectNum)
        {
            // Draws until a digit other than CorrectNum comes up; nine of the ten values qualify.
            while(true)
            {
                System.Random r = new System.Random ();
                int Error1 = r.Next (0, 10);
                if (Error1 != CorrectNum)
                {
                    return Error1;
                }
            }
        }

        static int GetErrorNum2(int CorrectNum,int Error1)
        {
            while(true)
            {
                System.Random r = new System.Random ();
                int Error2 = r.Next (0, 10);
                if (Error2 != CorrectNum&&Error2!=Error1)
                {
                    return Error2;
                }
            }
        }
    }

    /// <summary>
    /// One round: the answer and its three choices, with the choices put through
    /// Tools.RandomSortList so the answer's position varies.
    /// </summary>
    public class OneCatch
    {
        public int CorrectNumber;
        public List<int> RandomNumber = new List<int>();
    }
}
