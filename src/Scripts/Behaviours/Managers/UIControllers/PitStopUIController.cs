/*
 * Drives the pit-stop panels for the two player riders, one set of Inspector-assigned widgets per
 * rider, chosen in every handler by the rider number 1 or 2. The owner must call Start before any
 * click, since it wires the buttons and fetches the tire scroll components that the handlers rely
 * on. While a panel is open, tire and repair choices live only in this object's own fields. Select
 * copies them onto the rider's PackageBehaviour and registers the stop with RaceManager, while
 * Cancel withdraws the stop and clears the request flags on the bike.
 */
using UnityEngine;
using UnityEngine.UI;
using TaldeNix.GALMELIA.Controllers;
using TaldeNix.GALMELIA.Utility;

namespace TaldeNix.GALMELIA.Behaviours.Managers.UIControllers
{
	/// <summary>
	/// Serializable plain class rather than a component, so Unity never calls Start on it; the
	/// owning behaviour has to.
	/// </summary>
	[System.Serializable]
	public class PitStopUIController
	{
		[Header("Rider 1")]
		[Space(5)]
		[Header("Player Buttons")]
		[SerializeField]
		Button _pitStopPlayer1Btn;
		[SerializeField]
		DoozyUI.UIElement _pitStopPlayer1IconCheckMark;
		[Space(5)]
		[Header("Tire Screen")]
		[SerializeField]
		GameObject _rider1TiresContent;
		[SerializeField]
		Button _rider1LeftArrow;
		[SerializeField]
		Button _rider1RightArrow;
		[Space(5)]
		[Header("Repair Screen")]
		[SerializeField]
		Button _rider1RepairBikeBtn;
		[SerializeField]
		Image _rider1RepairBikeIconBkg;
		[Space(5)]
		[Header("Choices Buttons")]
		[SerializeField]
		Button _rider1CancelBtn;
		[SerializeField]
		Button _rider1SelectBtn;

		[Space(10)]
		[Header("Rider 2")]
		[Space(5)]
		[SerializeField]
		Button _pitStopPlayer2Btn;
		[SerializeField]
		DoozyUI.UIElement _pitStopPlayer2IconCheckMark;
		[Space(5)]
		[Header("Tire Screen")]
		[SerializeField]
		GameObject _rider2TiresContent;
		[SerializeField]
		Button _rider2LeftArrow;
		[SerializeField]
		Button _rider2RightArrow;
		[Space(5)]
		[Header("Repair Screen")]
		[SerializeField]
		Button _rider2RepairBikeBtn;
		[SerializeField]
		Image _rider2RepairBikeIconBkg;
		[Space(5)]
		[Header("Choices Buttons")]
		[SerializeField]
		Button _rider2CancelBtn;
		[SerializeField]
		Button _rider2SelectBtn;

		/// <summary>
		/// Tint for the repair icon background while a repair is toggled on; toggling it off sets
		/// the icon back to black.
		/// </summary>
		[Space(10)]
		[Header("Repair Bike Sprite Color")]
		[SerializeField]
		Color _repairBikeSelectedColor;

		/// <summary>
		/// Pending choices for rider 1, held here until Select copies them to the bike; the tire
		/// starts as None with nothing requested.
		/// </summary>
		PxlrScrollTool _rider1TiresScroll;
		wheelsController.TireTypes _rider1TireSelected = wheelsController.TireTypes.None;
		bool _rider1WantNewTire;
		bool _rider1WantBikeRepairs;
		PxlrScrollTool _rider2TiresScroll;
		wheelsController.TireTypes _rider2TireSelected = wheelsController.TireTypes.None;
		bool _rider2WantNewTire;
		bool _rider2WantBikeRepairs;

		public DoozyUI.UIElement PitStopPlayer1IconCheckMark
		{
			get
			{
				return _pitStopPlayer1IconCheckMark;
			}
		}

		public DoozyUI.UIElement PitStopPlayer2IconCheckMark
		{
			get
			{
				return _pitStopPlayer2IconCheckMark;
			}
		}

		/// <summary>
		/// Each lambda passes a fixed rider number, so one handler serves both riders. The scroll
		/// lookups assume each tires content object carries a PxlrScrollTool.
		/// </summary>
		public void Start()
		{
			_pitStopPlayer1Btn.onClick.AddListener(() => OnClickPitStopPlayerButton(1));
			_pitStopPlayer2Btn.onClick.AddListener(() => OnClickPitStopPlayerButton(2));
			_rider1RepairBikeBtn.onClick.AddListener(() => OnClickBikeRepairButton(1));
			_rider2RepairBikeBtn.onClick.AddListener(() => OnClickBikeRepairButton(2));
			_rider1CancelBtn.onClick.AddListener(() => OnClickCancelButton(1));
			_rider2CancelBtn.onClick.AddListener(() => OnClickCancelButton(2));
			_rider1SelectBtn.onClick.AddListener(() => OnClickSelectButton(1));
			_rider2SelectBtn.onClick.AddListener(() => OnClickSelectButton(2));

			_rider1TiresScroll = _rider1TiresContent.GetComponent<PxlrScrollTool>();
			_rider2TiresScroll = _rider2TiresContent.GetComponent<PxlrScrollTool>();
		}

		/// <summary>
		/// Opens one rider's panel and sets which controls can be used, based on the bike's current
		/// state.
		/// </summary>
		void OnClickPitStopPlayerButton(int riderNumber)
		{
			PackageBehaviour moto;

			if (riderNumber == 1)
			{
				moto = PlayerManager.getPlayerMoto1();
				UIManager.ShowRiderPitStop(1);

				// Repair can only be chosen while the bike reports a part failure.
				if (moto.HasPartFailure)
					_rider1RepairBikeBtn.interactable = true;
				else
					_rider1RepairBikeBtn.interactable = false;
				
				// The arrows are live only when a tire change is allowed, and each one only if the
				// scroll is not already at that end of the list.
				if (moto.CanChangeTire)
				{
					if (!_rider1TiresScroll.CheckIfMinIndex())
						_rider1LeftArrow.interactable = true;
					else
						_rider1LeftArrow.interactable = false;

					if (!_rider1TiresScroll.CheckIfMaxIndex())
						_rider1RightArrow.interactable = true;
					else
						_rider1RightArrow.interactable = false;
				}
				else
				{
					_rider1LeftArrow.interactable = false;
					_rider1RightArrow.interactable = false;
				}

				// Select is switched on if the bike still holds a request from an earlier Select;
				// these lines never switch it off.
				if (moto.WantNewTire)
					_rider1SelectBtn.interactable = true;
				if (moto.WantBikeRepairs)
					_rider1SelectBtn.interactable = true;
			}
			else
			{
				moto = PlayerManager.getPlayerMoto2();
				UIManager.ShowRiderPitStop(2);

				if (moto.HasPartFailure)
					_rider2RepairBikeBtn.interactable = true;
				else
					_rider2RepairBikeBtn.interactable = false;

				if (moto.CanChangeTire)
				{
					if (!_rider2TiresScroll.CheckIfMinIndex())
						_rider2LeftArrow.interactable = true;
					else
						_rider2LeftArrow.interactable = false;

					if (!_rider2TiresScroll.CheckIfMaxIndex())
						_rider2RightArrow.interactable = true;
					else
						_rider2RightArrow.interactable = false;
				}
				else
				{
					_rider2LeftArrow.interactable = false;
					_rider2RightArrow.interactable = false;
				}

				if (moto.WantNewTire)
					_rider2SelectBtn.interactable = true;
				if (moto.WantBikeRepairs)
					_rider2SelectBtn.interactable = true;
			}
		}

		/// <summary>
		/// Toggles the repair request. Switching it off disables Select only when no new tire is
		/// chosen, so Select stays usable while either request is pending.
		/// </summary>
		void OnClickBikeRepairButton(int riderNumber)
		{
			if (riderNumber == 1)
			{
				if (!_rider1WantBikeRepairs)
				{
					_rider1WantBikeRepairs = true;
					_rider1RepairBikeIconBkg.color = _repairBikeSelectedColor;
					_rider1SelectBtn.interactable = true;
				}
				else
				{
					_rider1WantBikeRepairs = false;
					_rider1RepairBikeIconBkg.color = Color.black;
					if (!_rider1WantNewTire)
						_rider1SelectBtn.interactable = false;
				}
			}
			else
			{
				if (!_rider2WantBikeRepairs)
				{
					_rider2WantBikeRepairs = true;
					_rider2RepairBikeIconBkg.color = _repairBikeSelectedColor;
					_rider2SelectBtn.interactable = true;
				}
				else
				{
					_rider2WantBikeRepairs = false;
					_rider2RepairBikeIconBkg.color = Color.black;
					if (!_rider2WantNewTire)
						_rider2SelectBtn.interactable = false;
				}
			}
		}

		/// <summary>
		/// Closes the panel and withdraws the stop: RaceManager is told, both request flags on the
		/// bike are cleared, and the repair toggle, check mark, Select button and tire scroll all
		/// return to their starting state.
		/// </summary>
		void OnClickCancelButton(int riderNumber)
		{
			if (riderNumber == 1)
			{
				UIManager.HideRiderPitStop(1);
				RaceManager.Player1CancelPitStop();
				PlayerManager.getPlayerMoto1().WantNewTire = false;
				PlayerManager.getPlayerMoto1().WantBikeRepairs = false;
				_rider1RepairBikeIconBkg.color = Color.black;
				_pitStopPlayer1IconCheckMark.Hide(true);
				_rider1SelectBtn.interactable = false;
				_rider1WantBikeRepairs = false;
				_rider1TiresScroll.ResetToFirstElement();
			}
			else
			{
				UIManager.HideRiderPitStop(2);
				RaceManager.Player2CancelPitStop();
				PlayerManager.getPlayerMoto2().WantNewTire = false;
				PlayerManager.getPlayerMoto2().WantBikeRepairs = false;
				_rider2RepairBikeIconBkg.color = Color.black;
				_pitStopPlayer2IconCheckMark.Hide(true);
				_rider2SelectBtn.interactable = false;
				_rider2WantBikeRepairs = false;
				_rider2TiresScroll.ResetToFirstElement();
			}
		}

		/// <summary>
		/// Commits the pending choices: the panel closes, RaceManager records the stop, and each
		/// local flag is written to the bike.
		/// </summary>
		void OnClickSelectButton(int riderNumber)
		{
			if (riderNumber == 1)
			{
				UIManager.HideRiderPitStop(1);
				RaceManager.Player1WantPitStop();

				// The tire type is written only when a new tire is wanted, so otherwise
				// PitStopTireChoice keeps whatever value it already had.
				if (_rider1WantNewTire)
				{
					PlayerManager.getPlayerMoto1().WantNewTire = true;
					PlayerManager.getPlayerMoto1().PitStopTireChoice = _rider1TireSelected;
				}
				else
					PlayerManager.getPlayerMoto1().WantNewTire = false;

				if (_rider1WantBikeRepairs)
					PlayerManager.getPlayerMoto1().WantBikeRepairs = true;
				else
					PlayerManager.getPlayerMoto1().WantBikeRepairs = false;

				// The check mark shows a stop is booked, and Select is disabled until a choice
				// changes again.
				_pitStopPlayer1IconCheckMark.Show(true);
				_rider1SelectBtn.interactable = false;
			}
			else
			{
				UIManager.HideRiderPitStop(2);
				RaceManager.Player2WantPitStop();

				if (_rider2WantNewTire)
				{
					PlayerManager.getPlayerMoto2().WantNewTire = true;
					PlayerManager.getPlayerMoto2().PitStopTireChoice = _rider2TireSelected;
				}
				else
					PlayerManager.getPlayerMoto2().WantNewTire = false;

				if (_rider2WantBikeRepairs)
					PlayerManager.getPlayerMoto2().WantBikeRepairs = true;
				else
					PlayerManager.getPlayerMoto2().WantBikeRepairs = false;

				_pitStopPlayer2IconCheckMark.Show(true);
				_rider2SelectBtn.interactable = false;
			}
		}

		/// <summary>
		/// Public tire-selection entry points called from outside this class. Choosing None clears
		/// the tire request and leaves Select on only if a repair is still pending.
		/// </summary>
		public void SelectNoTire(int riderNumber)
		{
			if (riderNumber == 1)
			{
				_rider1TireSelected = wheelsController.TireTypes.None;
				_rider1WantNewTire = false;
				if (!_rider1WantBikeRepairs)
					_rider1SelectBtn.interactable = false;
			}
			else
			{
				_rider2TireSelected = wheelsController.TireTypes.None;
				_rider2WantNewTire = false;
				if (!_rider2WantBikeRepairs)
					_rider2SelectBtn.interactable = false;
			}
		}

		/// <summary>
		/// Each tire type records its choice and enables Select right away, because any tire counts
		/// as a request.
		/// </summary>
		public void SelectSoftTire(int riderNumber)
		{
			if (riderNumber == 1)
			{
				_rider1TireSelected = wheelsController.TireTypes.Soft;
				_rider1WantNewTire = true;
				_rider1SelectBtn.interactable = true;
			}
			else
			{
				_rider2TireSelected = wheelsController.TireTypes.Soft;
				_rider2WantNewTire = true;
				_rider2SelectBtn.interactable = true;
			}
		}

		public void SelectMediumTire(int riderNumber)
		{
			if (riderNumber == 1)
			{
				_rider1TireSelected = wheelsController.TireTypes.Medium;
				_rider1WantNewTire = true;
				_rider1SelectBtn.interactable = true;
			}
			else
			{
				_rider2TireSelected = wheelsController.TireTypes.Medium;
				_rider2WantNewTire = true;
				_rider2SelectBtn.interactable = true;
			}
		}

		public void SelectHardTire(int riderNumber)
		{
			if (riderNumber == 1)
			{
				_rider1TireSelected = wheelsController.TireTypes.Hard;
				_rider1WantNewTire = true;
				_rider1SelectBtn.interactable = true;
			}
			else
			{
				_rider2TireSelected = wheelsController.TireTypes.Hard;
				_rider2WantNewTire = true;
				_rider2SelectBtn.interactable = true;
			}
		}

		public void SelectRainTire(int riderNumber)
		{
			if (riderNumber == 1)
			{
				_rider1TireSelected = wheelsController.TireTypes.Rain;
				_rider1WantNewTire = true;
				_rider1SelectBtn.interactable = true;
			}
			else
			{
				_rider2TireSelected = wheelsController.TireTypes.Rain;
				_rider2WantNewTire = true;
				_rider2SelectBtn.interactable = true;
			}
		}

		/// <summary>
		/// Moves the rider's tire scroll back to its first element.
		/// </summary>
		public void ResetTireScrollToFirstElement(int riderNumber)
		{
			if (riderNumber == 1)
				_rider1TiresScroll.ResetToFirstElement();
			else
				_rider2TiresScroll.ResetToFirstElement();
		}

		/// <summary>
		/// Clears only the local repair toggle and its icon; the Select button and the bike's own
		/// flags are left as they are.
		/// </summary>
		public void ResetBikeRepairs(int riderNumber)
		{
			if (riderNumber == 1)
			{
				_rider1WantBikeRepairs = false;
				_rider1RepairBikeIconBkg.color = Color.black;
			}
			else
			{
				_rider2WantBikeRepairs = false;
				_rider2RepairBikeIconBkg.color = Color.black;
			}
		}
	}
}
