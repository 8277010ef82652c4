using UnityEngine;
using UnityEngine.UI;

namespace SpringFestival
{
    /// <summary>
    /// One of the three choice panels. Its Image shows the item; the highlight shows while the
    /// hand points at it.
    /// </summary>
    public class SelectPanel : MonoBehaviour
    {
        public Sprite[] itemSprites;
        public GameObject highlight;

        public void Show(string item)
        {
            foreach (Sprite sp in itemSprites)
            {
                if (sp.name == item)
                {
                    GetComponent<Image>().sprite = sp;
                }
            }
        }

        public void Select(bool selected)
        {
            highlight.SetActive(selected);
        }
    }
}
