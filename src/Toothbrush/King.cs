/*
 * Passes the end of the king's animation on to Toothbrush.EndKingAnimator, which advances the
 * lesson.
 */
using UnityEngine;

namespace Toothbrush
{
    public class King : MonoBehaviour
    {
        public Toothbrush toothbrush;

        public void EndAnimator()
        {
            toothbrush.EndKingAnimator();
        }
    }
}
