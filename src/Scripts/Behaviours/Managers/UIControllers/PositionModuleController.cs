/*
 * Controls one row of the race standings list, bound to one bike and built by a
 * StandingsController that supplies child indices, sprites, spacing and animation settings.
 * UpdateModulePosition reacts to a change in race position: it restyles the row, refreshes gap
 * text and queues a move to the slot for that position. Update, called each frame, eases the row
 * along the queued moves and refreshes the live gap at a throttled rate, or shows a final gap once
 * the rider has finished.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.PackageControllers;

namespace TaldeNix.GALMELIA.Behaviours.Managers.UIControllers
{
	public class PositionModuleController
	{
		StandingsController _parentController;
		GameObject _moduleGO;
		PackageBehaviour _moto;
		/// <summary>
		/// Queue of moves as [start, target] pairs. A null start means the move has not begun yet
		/// and will take the current position when it does.
		/// </summary>
		List<Vector3?[]> _targetLocalPositions = new List<Vector3?[]>();
		Vector3 _vectorDown = Vector3.down;
		int _firstPosition;
		int _position;
		float _movementTimer;
		bool _started;
		bool _finalGapSet;
		Image _teamColorImg;
		TextMeshProUGUI _riderNameTxt;
		Image _riderNameBkg;
		TextMeshProUGUI _gapTxt;

		/// <summary>
		/// Countdown in seconds before the next live gap refresh.
		/// </summary>
		float updateModuleDelay;

		/// <summary>
		/// Static, so every row shares the colour captured by the first call to resetGapTxtColor.
		/// </summary>
		static Color? RiderNameNormalTextColor;

		public PositionModuleController(StandingsController pParentController, GameObject pModuleGO, PackageBehaviour pMoto, int firstPosition)
		{
			_parentController = pParentController;
			_moduleGO = pModuleGO;
			_moto = pMoto;
			_firstPosition = firstPosition;

			setUIElements();
			setRiderName();
			setColor();
		}

		public PackageBehaviour moto
		{
			get { return _moto; }
		}

		/// <summary>
		/// Once the rider has finished, the final gap is written a single time and the live gap is
		/// never refreshed again.
		/// </summary>
		public void Update()
		{
			moveModule();

			if (_moto.myRider.finished)
				{ if (!_finalGapSet) setFinalGap(); return; }

			if (RaceManager.CheckForGap && RaceManager.StandingsDisplayed)
			{
				// Throttle: while the countdown is above zero it only decreases. When it runs out,
				// it reloads from TimeBeforeRefreshingGaps and this frame refreshes the gap, so
				// refreshes happen once per interval.
				if (updateModuleDelay > 0)
				{
					updateModuleDelay -= Time.deltaTime;
					return;
				} else {
					updateModuleDelay = GameGmanager.raceController.TimeBeforeRefreshingGaps;
				}

				if (_moto.WaySplineIsSelected)
					setGap();
			}
		}

		void setUIElements()
		{
			_teamColorImg = _moduleGO.transform.GetChild(_parentController.teamColorImgIndex).GetComponent<Image>();
			_riderNameTxt = _moduleGO.transform.GetChild(_parentController.riderNameTxtIndex).GetComponent<TextMeshProUGUI>();
			_riderNameBkg = _moduleGO.transform.GetChild(_parentController.riderNameBkgIndex).GetComponent<Image>();
			_gapTxt = _moduleGO.transform.GetChild(_parentController.gapTxtIndex).GetComponent<TextMeshProUGUI>();
		}

		/// <summary>
		/// Eases the row along the head of the queue. Progress grows by deltaTime / animationTime;
		/// with 0.5 s at 60 fps, it reaches 1 after about 30 frames. The curve turns progress into
		/// the fraction of the start-to-target offset.
		/// </summary>
		void moveModule()
		{
			if (_targetLocalPositions.Count == 0)
				return;

			// A move is dropped from the queue only on the frame after the row snaps exactly onto
			// its target.
			if (_targetLocalPositions[0][1] == _moduleGO.transform.localPosition)
			{
				_targetLocalPositions.RemoveAt(0);
				return;
			}

			if (_targetLocalPositions[0][0] == null)
			{
				_targetLocalPositions[0][0] = _moduleGO.transform.localPosition;
				_movementTimer = 0;
			}
			else
				_movementTimer += Time.deltaTime / _parentController.animationTime;

			if (_movementTimer >= 1)
			{
				_moduleGO.transform.localPosition = (Vector3)_targetLocalPositions[0][1];
				return;
			}

			float timer = _parentController.fadeMovementFactor.Evaluate(_movementTimer);
			Vector3 vector = (Vector3)_targetLocalPositions[0][1] - (Vector3)_targetLocalPositions[0][0];

			_moduleGO.transform.localPosition = (vector * timer) + (Vector3)_targetLocalPositions[0][0];
		}

		/// <summary>
		/// Ignored after the rider finishes or when the position has not changed, so the row is
		/// restyled and moved only on a real change.
		/// </summary>
		public void UpdateModulePosition(int pMotoRacePos)
		{
			if (_moto.myRider.finished)
				return;

			if (_position == pMotoRacePos)
				return;

			_position = pMotoRacePos;
			if (_position == 1)
			{
				_riderNameTxt.color = Color.black;

				if (!_moto.isPlayerPackage)
					_riderNameBkg.sprite = _parentController.PolePositionSprite;
			}
			else
			{
				_riderNameTxt.color = Color.white;

				if (!_moto.isPlayerPackage)
					_riderNameBkg.sprite = _parentController.GreyDarkSprite;
			}

			// Player rows always use the highlight sprite, overriding the choice above, and also
			// pass the new position to the bike HUD for rider 1 or rider 2.
			if (_moto.isPlayerPackage)
			{
				_riderNameBkg.sprite = _parentController.UserHighlightSprite;
				if (GameGmanager.globalTeamsController.GetRiderDataByName(_moto.myRider.getName()).Information.IsRider1)
					UIManager.bikeUIController.updatePositionValue(_position, 1);
				else
					UIManager.bikeUIController.updatePositionValue(_position, 2);
			}

			if (_moto.WaySplineIsSelected)
			{
				if (RaceManager.CheckForGap && RaceManager.StandingsDisplayed)
				{
					if (_position == 1)
						_gapTxt.text = "-";
					else
						setGap();
				}

				PelletBehaviour.UpdatePellet(_moto, _position);
			}

			// Slot offset: position 3 with spacing 40 lands 80 units below the first module
			// position.
			Vector3 vector = _parentController.firstModuleLocalPosition + _vectorDown * (_position - 1) * _parentController.riderPositionModulesSpacing;

			// The first placement snaps into position. Later ones drop any waiting move beyond the
			// one in progress, so the queue never holds more than two entries.
			if (_started)
			{
				if (_targetLocalPositions.Count > 1)
					_targetLocalPositions.RemoveAt(1);
				_targetLocalPositions.Add(new Vector3?[2] { default(Vector3?), vector});
			}
			else
			{
				_moduleGO.transform.localPosition = vector;
				_started = true;
			}
			
		}

		void setRiderName()
		{
			_riderNameTxt.text = _moto.myRider.getName();
			// A non-zero starting position gives white text and a background chosen by ownership;
			// position 0 changes only player rows.
			if (_firstPosition != 0)
			{
				_riderNameTxt.color = Color.white;
				if (_moto.isPlayerPackage)
					_riderNameBkg.sprite = _parentController.UserHighlightSprite;
				else
					_riderNameBkg.sprite = _parentController.GreyDarkSprite;
			}
			else
			{
				if (_moto.isPlayerPackage)
					_riderNameBkg.sprite = _parentController.UserHighlightSprite;
			}
		}

		void setColor()
		{
			_teamColorImg.color = _moto.color;
		}

		/// <summary>
		/// Leaves the last gap on screen while the bike has crashed, has a dead engine or is in the
		/// pit.
		/// </summary>
		public void setGap()
		{
			if (_moto.inCrash)
				return;
			if (_moto.EngineDead)
				return;
			if (_moto.inPit)
				return;
				
			_gapTxt.text = GlobalManager.formatSecondeToGapForma(GapCalculatorController.calculateGapByTraveledDistance(_moto));
		}

		/// <summary>
		/// Gap to the winner from the finish times; 95.3 minus 93.1 gives 2.2 seconds.
		/// </summary>
		void setFinalGap()
		{
			float pGap = _moto.finishedRaceTime - GameGmanager.raceController.FirstMotoArrived.finishedRaceTime;
			_gapTxt.text = GlobalManager.formatSecondeToGapForma(pGap);
			_finalGapSet = true;
		}

		public void setCrashed()
		{
			_gapTxt.text = "X";
			_gapTxt.color = Color.red;
		}

		public void setDNF()
		{
			_gapTxt.text = "DNF";
			_gapTxt.color = Color.red;
		}

		public void setInPit(bool useRedColor)
		{
			_gapTxt.text = "PIT";
		}

		/// <summary>
		/// Player rows get a bold font and the UI's bold colour. Other rows get the shared rider
		/// name colour, captured from this row's name text on the first call.
		/// </summary>
		public void resetGapTxtColor()
		{
			if (RiderNameNormalTextColor == null)
				RiderNameNormalTextColor = _riderNameTxt.color;
			if (_moto.isPlayerPackage)
			{
				_gapTxt.fontStyle = FontStyles.Bold;
				_gapTxt.color = GameGmanager.globalUIController.boldTextColor;
			}
			else
			{
				_gapTxt.fontStyle = FontStyles.Normal;
				_gapTxt.color = (Color)RiderNameNormalTextColor;
			}
		}
	}
}
