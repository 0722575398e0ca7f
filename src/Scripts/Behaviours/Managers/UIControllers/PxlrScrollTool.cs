/*
 * Steps through the child elements one at a time by moving this transform from its Awake position
 * by a fixed spacing per index, then refreshing both arrows and firing the event for the new
 * index. Awake must run first to record that base position.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Utility
{
	/// <summary>
	/// Scroll d'une liste d'éléments (les enfants du GameObject) élément par élément avec deux flèches.
	/// Le contenu se décale d'un espacement à chaque élément ; l'event de l'élément courant est appelé à chaque changement.
	/// </summary>
	public class PxlrScrollTool : MonoBehaviour
	{
		[Header("Elements")]
		[SerializeField, Tooltip("Décalage local du contenu pour passer d'un élément au suivant")]
		Vector3 _elementsSpacing = new Vector3(-200f, 0f, 0f);
		[SerializeField, Tooltip("Appelé quand l'élément de même index devient l'élément courant")]
		UnityEvent[] _onElementSelected;

		[Space(5)]
		[Header("Arrows")]
		[SerializeField]
		Button _previousArrow;
		[SerializeField]
		Button _nextArrow;

		int _currentIndex;
		/// <summary>
		/// Base that scrollTo adds spacing times index to, so repeated scrolls never accumulate
		/// drift.
		/// </summary>
		Vector3 _firstElementLocalPosition;

		void Awake()
		{
			_firstElementLocalPosition = transform.localPosition;

			if (_previousArrow != null)
				_previousArrow.onClick.AddListener(ScrollToPreviousElement);
			if (_nextArrow != null)
				_nextArrow.onClick.AddListener(ScrollToNextElement);
		}

		public bool CheckIfMinIndex()
		{
			return _currentIndex <= 0;
		}

		public bool CheckIfMaxIndex()
		{
			// With no children this is true at index 0, so both arrows are disabled after a
			// scroll.
			return _currentIndex >= transform.childCount - 1;
		}

		public void ScrollToPreviousElement()
		{
			if (!CheckIfMinIndex())
				scrollTo(_currentIndex - 1);
		}

		public void ScrollToNextElement()
		{
			if (!CheckIfMaxIndex())
				scrollTo(_currentIndex + 1);
		}

		public void ResetToFirstElement()
		{
			// Also refreshes the arrows and fires event 0 even when already at index 0.
			scrollTo(0);
		}

		void scrollTo(int index)
		{
			_currentIndex = index;
			// Example: index 2 with the default spacing gives the base plus (-400, 0, 0).
			transform.localPosition = _firstElementLocalPosition + _elementsSpacing * index;

			if (_previousArrow != null)
				_previousArrow.interactable = !CheckIfMinIndex();
			if (_nextArrow != null)
				_nextArrow.interactable = !CheckIfMaxIndex();

			// An index beyond the event array, or a null entry, fires nothing.
			if (_onElementSelected != null && index < _onElementSelected.Length && _onElementSelected[index] != null)
				_onElementSelected[index].Invoke();
		}
	}
}
