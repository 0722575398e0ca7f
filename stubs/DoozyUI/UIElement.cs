// Stand-in for DoozyUI: UIElement. Written from the project's callers; not DoozyUI's code.
using UnityEngine;

namespace DoozyUI
{
    /// <summary>A UI element that shows and hides: here it sets its GameObject active or inactive, at once.</summary>
    public class UIElement : MonoBehaviour
    {
        public void Show(bool instantAction)
        {
            gameObject.SetActive(true);
        }

        public void Hide(bool instantAction)
        {
            gameObject.SetActive(false);
        }
    }
}
