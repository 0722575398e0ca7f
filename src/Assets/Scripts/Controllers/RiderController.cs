using FluffyUnderware.Curvy;
using TaldeNix.GALMELIA.Behaviours;
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.Managers;
using TaldeNix.GALMELIA.Data;
using UnityEngine;

namespace TaldeNix.GALMELIA.Controllers
{
    public class RiderController : PackageController
    {
        #region Enums

        public enum attitudes
        {
            Takeover,
            Follow,
            Defend,
            Letpass,
            none
        }

        public enum DuelModes
        {
            start,      //pas de duel : personne à proximité (ou départ de la course)
            overtake,   //une moto devant : on essaie de la dépasser ou on la suit
            defensive   //une moto derrière : on défend sa place ou on la laisse passer
        }

        //Alerte de distance entre deux motos, de la plus lointaine à la plus proche
        public enum alertDistance
        {
            none,
            green,
            yellow,
            red,
            black
        }

        #endregion

        //Distance (en mètres) sur laquelle la moto se décale vers son box en freinant avant de s'y arrêter
        private const float PIT_BOX_APPROACH_DISTANCE = 15f;
        //Vitesse minimale (en m/s) de la moto qui rejoint son box, pour qu'elle l'atteigne
        private const float PIT_BOX_MIN_SPEED = 1f;
        //Ralentissement de la moto qui touche la moto de devant
        private const float BLACK_ALERT_BRAKE_FACTOR = 0.95f;

        private string _name = string.Empty;
        private attitudes _attitude = attitudes.none;
        private DuelModes _duelMode = DuelModes.start;
        private CurvySplineSegment _segment;
        private SegmentBehaviour _segmentBehaviour;
        private float _currentLocalF;
        private bool _finished;
        private int _finishedPosition;
        private float _packagesSortingAuthorizedDistance;
        private bool _firstUpdate = true;
        private float _startLateralPosition;
        private int _lastLaps;

        //Duels
        private PackageBehaviour _currentForwarder;
        private PackageBehaviour _currentBackwarder;
        private PackageBehaviour _closestForwarder;
        private alertDistance _closestForwarderLateralAlert;
        private alertDistance _closestForwarderForwardAlert;
        private float _closestForwarderDistance;
        private PackageBehaviour _closestBackwarder;
        private float _closestBackwarderDistance;
        private PackageBehaviour _duelOpponent;
        private CurvySplineSegment _duelSegment;
        private bool _duelWon;
        private bool _duelOpponentOvertaken;
        private float _overtakeSide;
        private PackageBehaviour _blueFlagRider;

        //Pit stop
        private bool _goingToPitLane;
        private float _pitLaneSpeed;
        private float _pitEntryDistance;
        private float _pitBoxStopDistance = -1;
        private bool _pitBoxDone;
        private bool _leavingPitLane;
        private float _leavingPitLaneLateralPosition;
        private int _aiPitStopCheckLap = -1;
        private SegmentBehaviour _countedSegment;

        //Pannes
        private bool _engineFailureAnnounced;

        public float targetSpeed;
        public float targetLateralPos;
        public bool packagesSortingAuthorized;

        public RiderController(PackageBehaviour pPackageBehaviour) : base(pPackageBehaviour)
        {
        }

        #region public getter / setter

        public attitudes attitude => _attitude;

        public DuelModes duelMode => _duelMode;

        public CurvySplineSegment segment => _segment;

        public float CurrentLocalF => _currentLocalF;

        public bool finished => _finished;

        //Ordre d'arrivée de la moto (1 pour le vainqueur)
        public int FinishedPosition => _finishedPosition;

        public float packagesSortingAuthorizedDistance => _packagesSortingAuthorizedDistance;

        //Moto juste devant / juste derrière sur la piste
        public PackageBehaviour currentForwarder => _currentForwarder;

        public PackageBehaviour currentBackwarder => _currentBackwarder;

        //Multiplicateur du facteur de duel pour dépasser la moto de devant, selon l'attitude
        public float attackDuelFactorModificator
        {
            get
            {
                switch (_attitude)
                {
                    case attitudes.Takeover:
                        return BikesManager.takeoverFactorModificator;
                    case attitudes.Follow:
                        return BikesManager.followFactorModificator;
                    default:
                        return 1;
                }
            }
        }

        //Multiplicateur du facteur de duel pour garder sa place face à la moto de derrière, selon l'attitude
        public float defenceDuelFactorModificatio
        {
            get
            {
                if (MustGetOutTheWay)
                {
                    return BikesManager.letPassFactorModificator;
                }

                switch (_attitude)
                {
                    case attitudes.Defend:
                        return BikesManager.defendFactorModificator;
                    case attitudes.Letpass:
                        return BikesManager.letPassFactorModificator;
                    default:
                        return 1;
                }
            }
        }

        //La moto est arrêtée dans son box (changement de pneus, réparations)
        public bool MotoReplacement { get; set; }

        //La moto quitte son box pour revenir dans la pit lane
        public bool HasToLeavePitBox { get; set; }

        //La moto se décale et freine pour rejoindre son box
        public bool NeedToJoinPitBox { get; set; }

        //La moto freine en entrant dans la pit lane
        public bool EnteringPitLane { get; set; }

        //La moto s'arrête dans le box de devant de son équipe (l'autre moto de l'équipe prend celui de derrière)
        public bool AheadPitBoxChosen { get; set; }

        //Drapeau bleu : la moto doit laisser passer la moto qui lui prend un tour
        public bool MustGetOutTheWay { get; set; }

        public bool routineStartMeshHasFinished { get; set; }

        public string getName()
        {
            return _name;
        }

        public void setName(string pName)
        {
            _name = pName;
        }

        public void setAttitude(attitudes pAttitude)
        {
            _attitude = pAttitude;

            switch (pAttitude)
            {
                case attitudes.Takeover:
                    _myPackage.attitudeCrashRisk = BikesManager.crashRisk.takeoverCrashRisk;
                    break;
                case attitudes.Follow:
                    _myPackage.attitudeCrashRisk = BikesManager.crashRisk.followCrashRisk;
                    break;
                case attitudes.Defend:
                    _myPackage.attitudeCrashRisk = BikesManager.crashRisk.defendCrashRisk;
                    break;
                case attitudes.Letpass:
                    _myPackage.attitudeCrashRisk = BikesManager.crashRisk.letPassCrashRisk;
                    break;
                default:
                    _myPackage.attitudeCrashRisk = BikesManager.crashRisk.neutralAttitudeCrashRisk;
                    break;
            }

            //La nouvelle attitude compte dès le prochain duel
            if (!_duelOpponentOvertaken)
            {
                _duelSegment = null;
            }

            if (_myPackage == UIManager.motoChosen)
            {
                UIManager.updateCurrentAttitudeView();
            }
        }

        #endregion

        #region API

        public override void start()
        {
            //Les stats du rider ont été données par PackageBehaviour.setStats : on ne les reprend pas du package
            updateSegment();

            targetSpeed = _segmentBehaviour.getMinSpeedBySegment();
            targetLateralPos = _myPackage.lateralPosition;
            _packagesSortingAuthorizedDistance = RaceManager.calculatePackagesSortingAuthorized();
            _lastLaps = _myPackage.laps;

            //Nouvelle course : aucune moto n'est encore arrivée
            GameGmanager.raceController.raceFinished = false;
            GameGmanager.raceController.FirstMotoHasArrived = false;
            GameGmanager.raceController.FirstMotoArrived = null;
        }

        public override void update()
        {
            if (_firstUpdate)
            {
                startRace();
            }

            updateSegment();
            checkLaps();

            if (_finished)
            {
                targetSpeed = BikesManager.EndRaceTargetSpeed;
                _duelMode = DuelModes.start;

                if (GameGmanager.raceController.FirstMotoHasArrived)
                {
                    BikesManager.checkIfRaceIsFinished();
                }
            }
            else if (_myPackage.WaySplineIsSelected)
            {
                checkFailures();

                if (!_myPackage.EngineDead)
                {
                    rideOnWaySpline();
                }
            }
            else
            {
                rideInPitLane();
            }

            resetDistanceAlerts();
            updateViews();
        }

        //Appelé par BikesManager pour chaque moto proche (alerte latérale et alerte de distance)
        public void distanceChecked(PackageBehaviour pOtherMoto, alertDistance pLateralAlert, alertDistance pForwardAlert)
        {
            if (_finished || !_myPackage.WaySplineIsSelected || !isInRace(pOtherMoto))
            {
                return;
            }

            float distance = BikesManager.calculateLogicalDistance(_myPackage, pOtherMoto);

            if (distance < 0)
            {
                //La moto est devant
                if (_closestForwarder == null || -distance < _closestForwarderDistance)
                {
                    _closestForwarder = pOtherMoto;
                    _closestForwarderDistance = -distance;
                    _closestForwarderLateralAlert = pLateralAlert;
                    _closestForwarderForwardAlert = pForwardAlert;
                }
            }
            else
            {
                //La moto est derrière
                if (_closestBackwarder == null || distance < _closestBackwarderDistance)
                {
                    _closestBackwarder = pOtherMoto;
                    _closestBackwarderDistance = distance;
                }
            }
        }

        #endregion

        #region Race

        //Premier update de la course
        private void startRace()
        {
            _firstUpdate = false;
            _startLateralPosition = _myPackage.lateralPosition;
            targetLateralPos = _startLateralPosition;

            _myPackage.StartChangeRidersStartingMeshRoutine();

            //Les riders IA changent d'attitude pendant la course, ceux du joueur suivent ses ordres
            if (!_myPackage.isPlayerPackage)
            {
                _myPackage.StartCheckForChangingRiderAttitudeRoutine();
            }
        }

        //Segment courant et valeur locale F de la moto sur la spline qu'elle suit
        private void updateSegment()
        {
            CurvySpline spline;
            float distance;

            if (_myPackage.WaySplineIsSelected)
            {
                spline = RaceManager.waySpline;
                distance = _myPackage.getSplineDistance(_myPackage.splineDistance);
            }
            else
            {
                spline = RaceManager.PitStopSpline;
                distance = Mathf.Clamp(_myPackage.PitStopSplineDistance, 0, spline.Length);
            }

            CurvySplineSegment newSegment = spline.DistanceToSegment(distance, CurvyClamping.Clamp);

            if (newSegment == null)
            {
                return;
            }

            _currentLocalF = Mathf.Clamp01(newSegment.DistanceToLocalF(distance - newSegment.Distance));

            if (newSegment != _segment)
            {
                bool firstSegment = _segment == null;
                _segment = newSegment;
                _segmentBehaviour = newSegment.GetComponent<SegmentBehaviour>();

                if (!firstSegment)
                {
                    segmentChanged();
                }
            }
        }

        private void segmentChanged()
        {
            //Nombre de motos sur les segments de la pit lane : une moto ne sort de son box que si personne ne passe devant
            if (_countedSegment != null)
            {
                _countedSegment.NumberOfMotosOnSegment = Mathf.Max(0, _countedSegment.NumberOfMotosOnSegment - 1);
                _countedSegment = null;
            }

            if (!_myPackage.WaySplineIsSelected)
            {
                _segmentBehaviour.NumberOfMotosOnSegment += 1;
                _countedSegment = _segmentBehaviour;
                return;
            }

            _leavingPitLane = false;

            //Nouvelle variation des stats et nouvelle position de test de chute pour ce segment
            _myPackage.setSegmentStatVariation();
            _myPackage.setSegmentCrashPos();

            //Un nouveau duel se joue dans chaque segment
            if (!_duelOpponentOvertaken)
            {
                _duelSegment = null;
            }

            checkPitStopFeatures();
        }

        private void checkLaps()
        {
            if (_myPackage.laps == _lastLaps)
            {
                return;
            }

            _lastLaps = _myPackage.laps;

            if (_myPackage.isPlayerPackage && _myPackage.laps > 0)
            {
                UIManager.updatePastLapTimeView(getPlayerRiderNumber());
            }

            //La course est finie après le dernier tour, ou dès que la moto passe la ligne derrière le vainqueur (pas après les résultats)
            if (!_finished && !GameGmanager.raceController.raceFinished && (_myPackage.laps >= RaceManager.CurrentTrackNumberOfLaps || GameGmanager.raceController.FirstMotoHasArrived))
            {
                finishRace();
            }
        }

        private void finishRace()
        {
            _finished = true;

            int finishedMotos = 0;
            foreach (PackageBehaviour moto in BikesManager.motos)
            {
                if (moto.myRider.finished)
                {
                    finishedMotos++;
                }
            }
            _finishedPosition = finishedMotos;

            _myPackage.finishedRaceTime = _myPackage.finishedRaceTimeTemp;
            _myPackage.PitStopWanted = false;
            targetSpeed = BikesManager.EndRaceTargetSpeed;
            stopDuels();

            if (_myPackage.isPlayerPackage)
            {
                UIManager.DisableRiderPitStopButton(getPlayerRiderNumber());
            }

            //Le vainqueur
            if (!GameGmanager.raceController.FirstMotoHasArrived)
            {
                GameGmanager.raceController.FirstMotoHasArrived = true;
                GameGmanager.raceController.FirstMotoArrived = _myPackage;
                RaceManager.WinnerRider = _myPackage;

                UIManager.ShowCheckeredFlag();

                if (!BikesManager.BlackFlag)
                {
                    RaceManager.StopCommentaryRoutine();
                    RaceManager.StopCommentaryRoutineWithDelay();
                    UIManager.commentaryUIController.setRaceWinCommentary(_name, _myPackage.isPlayerPackage);
                    UIManager.ShowRaceWinCommentary();
                }
            }
        }

        private void rideOnWaySpline()
        {
            //Motos juste devant et juste derrière sur le tour (il en faut au moins deux en course)
            if (BikesManager.motosWithoutCrashedRiders.Length > 1)
            {
                _currentForwarder = BikesManager.getBikeForward(_myPackage);
                _currentBackwarder = BikesManager.getBikeBackward(_myPackage);
            }
            else
            {
                _currentForwarder = null;
                _currentBackwarder = null;
            }

            //Le joueur a annulé l'arrêt avant l'entrée de la pit lane : la moto reprend sa course
            if (_goingToPitLane && !_myPackage.PitStopWanted)
            {
                _goingToPitLane = false;
            }

            //La moto va au stand : vitesse de la pit lane et pas de duel
            if (_goingToPitLane)
            {
                targetSpeed = _pitLaneSpeed;
                targetLateralPos = _myPackage.lateralPosition;
                _duelMode = DuelModes.start;
                _duelOpponent = null;
                return;
            }

            float segmentSpeed = _segmentBehaviour.getSpeedBySegment(_myPackage) * _myPackage.SabotageModificator;

            targetSpeed = segmentSpeed;
            targetLateralPos = getFreeRideLateralPosition();

            checkBlueFlag();
            updateDuel(segmentSpeed);

            //Pas plus lent que la vitesse minimale du segment (une moto en panne de part ou crevée reste plus lente)
            targetSpeed = Mathf.Max(targetSpeed, _segmentBehaviour.getMinSpeedBySegment() * _myPackage.SabotageModificator);
            targetLateralPos = clampToTrack(targetLateralPos);
        }

        //Position latérale de la moto quand elle n'est pas en duel
        private float getFreeRideLateralPosition()
        {
            //En sortie de pit lane, la moto reste sur le côté
            if (_leavingPitLane)
            {
                return _leavingPitLaneLateralPosition;
            }

            //Avant le tri des paquets, les motos gardent leur position de départ
            if (!packagesSortingAuthorized)
            {
                return _startLateralPosition;
            }

            //Trajectoire de course : la spline centrale
            return 0;
        }

        #endregion

        #region Duels

        private void updateDuel(float pSegmentSpeed)
        {
            checkDuelEnd();

            //Nouveau duel avec la moto de devant la plus proche
            if (_closestForwarder != null && _closestForwarder != _duelOpponent && (_duelOpponent == null || _duelOpponentOvertaken))
            {
                _duelOpponent = _closestForwarder;
                _duelSegment = null;
                _duelOpponentOvertaken = false;
                _overtakeSide = 0;
            }

            if (_duelOpponent != null)
            {
                _duelMode = DuelModes.overtake;

                if (_duelSegment != _segment)
                {
                    decideDuel();
                }

                attack(pSegmentSpeed);
            }
            else if (_closestBackwarder != null)
            {
                _duelMode = DuelModes.defensive;
                defend();
            }
            else
            {
                _duelMode = DuelModes.start;
            }
        }

        //Plus de duel : pas d'adversaire, de moto devant / derrière ni de drapeau bleu
        private void stopDuels()
        {
            _duelMode = DuelModes.start;
            _duelOpponent = null;
            _currentForwarder = null;
            _currentBackwarder = null;
            MustGetOutTheWay = false;
        }

        private void checkDuelEnd()
        {
            if (_duelOpponent == null)
            {
                return;
            }

            if (!isInRace(_duelOpponent))
            {
                _duelOpponent = null;
                return;
            }

            float distance = BikesManager.calculateLogicalDistance(_myPackage, _duelOpponent);

            if (distance > 0 && !_duelOpponentOvertaken)
            {
                _duelOpponentOvertaken = true;
                overtakeDone(_duelOpponent);
            }
            else if (distance < 0 && _duelOpponentOvertaken)
            {
                //L'adversaire a repris sa place
                _duelOpponentOvertaken = false;
                _duelSegment = null;
            }

            //Le duel s'arrête quand la moto qui dépasse est assez loin devant
            if (distance > BikesManager.bikeLength * BikesManager.DistanceMultiplicatorForDisablingDuel)
            {
                _duelOpponent = null;
            }
            //ou quand la moto de devant n'est plus à portée
            else if (distance < 0 && _closestForwarder != _duelOpponent && (!_duelWon || -distance > BikesManager.bikeLength * BikesManager.GREEN_FACTOR * 2))
            {
                _duelOpponent = null;
            }
        }

        //Le duel se décide dans chaque segment : facteur d'attaque contre facteur de défense
        private void decideDuel()
        {
            _duelSegment = _segment;

            //Moto déjà dépassée : on reste à côté d'elle jusqu'à être assez loin devant
            if (_duelOpponentOvertaken)
            {
                _duelWon = true;
                if (_overtakeSide == 0)
                {
                    _overtakeSide = chooseOvertakeSide();
                }
                return;
            }

            bool overtakeAllowed = _segmentBehaviour.PitStopSetting != SegmentBehaviour.PitStopFeature.CheckForDisablingOvertake;
            _duelWon = overtakeAllowed && _myPackage.getAttackDuelFactor() > _duelOpponent.getDefenseDuelFactor();

            if (_duelWon && _overtakeSide == 0)
            {
                _overtakeSide = chooseOvertakeSide();
            }
        }

        private void attack(float pSegmentSpeed)
        {
            bool closeBehind = _closestForwarder == _duelOpponent && _closestForwarderLateralAlert >= alertDistance.red;

            if (_duelWon)
            {
                //On se décale pour passer à côté de la moto de devant
                targetLateralPos = _duelOpponent.lateralPosition + _overtakeSide * getSideOffset();
                targetSpeed = pSegmentSpeed + getDuelSpeedBonus(pSegmentSpeed);

                //Tant qu'on est derrière elle on ne peut pas la traverser
                if (closeBehind && _closestForwarderForwardAlert == alertDistance.black)
                {
                    targetSpeed = Mathf.Min(targetSpeed, _duelOpponent.myBike.baseSpeed);
                }
            }
            else
            {
                //On suit la moto de devant à sa vitesse
                targetLateralPos = _duelOpponent.lateralPosition;

                if (closeBehind && _closestForwarderForwardAlert >= alertDistance.yellow)
                {
                    float brakeFactor = _closestForwarderForwardAlert == alertDistance.black ? BLACK_ALERT_BRAKE_FACTOR : 1;
                    targetSpeed = Mathf.Min(targetSpeed, _duelOpponent.myBike.baseSpeed * brakeFactor);
                }
            }
        }

        private void defend()
        {
            if (MustGetOutTheWay || _attitude == attitudes.Letpass)
            {
                //On s'écarte pour laisser passer la moto de derrière
                float side = _myPackage.lateralPosition >= _closestBackwarder.lateralPosition ? 1 : -1;

                if (!fitsOnTrack(_closestBackwarder.lateralPosition + side * getSideOffset()))
                {
                    side = -side;
                }

                targetLateralPos = _closestBackwarder.lateralPosition + side * getSideOffset();
            }
            else if (_attitude == attitudes.Defend)
            {
                //On ferme la porte à la moto de derrière
                targetLateralPos = _closestBackwarder.lateralPosition;
            }
        }

        //Côté de dépassement : celui du segment, sinon le côté le plus dégagé de la piste
        private float chooseOvertakeSide()
        {
            SegmentBehaviour.DuelLaterality? laterality = _segmentBehaviour.duelLaterality;
            float side;

            if (laterality == SegmentBehaviour.DuelLaterality.left)
            {
                side = -1;
            }
            else if (laterality == SegmentBehaviour.DuelLaterality.right)
            {
                side = 1;
            }
            else
            {
                side = _duelOpponent.lateralPosition > 0 ? -1 : 1;
            }

            if (!fitsOnTrack(_duelOpponent.lateralPosition + side * getSideOffset()))
            {
                side = -side;
            }

            return side;
        }

        //Aspiration en ligne droite, freinage plus tardif en entrée de virage
        private float getDuelSpeedBonus(float pSegmentSpeed)
        {
            switch (_segmentBehaviour.segmentType)
            {
                case SegmentBehaviour.SegmentType.TopSpeed:
                    return RaceManager.duelTopspeedFactor;
                case SegmentBehaviour.SegmentType.CornerEntry:
                    return pSegmentSpeed * RaceManager.duelCornerentryFactor;
                default:
                    return 0;
            }
        }

        private void overtakeDone(PackageBehaviour pOvertakenMoto)
        {
            //Une moto qui prend un tour à une autre ne gagne pas de place
            float raceGap = _myPackage.getTraveledDistance(false) - pOvertakenMoto.getTraveledDistance(false);
            if (raceGap <= 0 || raceGap > RaceManager.waySpline.Length / 2)
            {
                return;
            }

            if (RaceManager.CommentaryRoutineIsRunning)
            {
                RaceManager.OvertakerRider = _myPackage;
                RaceManager.OvertakenRider = pOvertakenMoto;
                RaceManager.HasAOvertakeCommentary = true;
            }
        }

        //Drapeau bleu : la moto de derrière a un tour d'avance
        private void checkBlueFlag()
        {
            if (MustGetOutTheWay)
            {
                //Un rider IA reprend sa course quand la moto qui lui a pris un tour est passée
                if (!_myPackage.isPlayerPackage && (!isInRace(_blueFlagRider) || BikesManager.calculateLogicalDistance(_myPackage, _blueFlagRider) < -BikesManager.bikeLength * BikesManager.DistanceMultiplicatorForDisablingDuel))
                {
                    MustGetOutTheWay = false;
                }
                return;
            }

            if (_closestBackwarder == null)
            {
                return;
            }

            float raceGap = _closestBackwarder.getTraveledDistance(false) - _myPackage.getTraveledDistance(false);

            if (raceGap > RaceManager.waySpline.Length / 2)
            {
                MustGetOutTheWay = true;
                _blueFlagRider = _closestBackwarder;
                _myPackage.HaveBeenBlueFlaged = true;
                _myPackage.RiderNameThatBlueFlagedMe = _closestBackwarder.myRider.getName();

                if (_myPackage.isPlayerPackage)
                {
                    UIManager.ShowBlueFlag();
                    _myPackage.StopHidingBlueFlagRoutine();
                    _myPackage.StartHidingBlueFlagRoutine();
                }
            }
        }

        private void resetDistanceAlerts()
        {
            _closestForwarder = null;
            _closestForwarderLateralAlert = alertDistance.none;
            _closestForwarderForwardAlert = alertDistance.none;
            _closestBackwarder = null;
        }

        //Une moto avec qui on peut se battre : en course sur la spline centrale
        private bool isInRace(PackageBehaviour pMoto)
        {
            return pMoto != null && pMoto != _myPackage && !pMoto.inCrash && !pMoto.EngineDead && pMoto.WaySplineIsSelected && !pMoto.myRider.finished;
        }

        //Décalage latéral pour sortir des alertes latérales d'une moto
        private static float getSideOffset()
        {
            return BikesManager.bikeWidth * BikesManager.LATERAL_ADJUSTMENT * BikesManager.GREEN_FACTOR;
        }

        private static float getHalfTrackWidth()
        {
            return (RaceManager.RacetrackWidth - BikesManager.bikeWidth) / 2;
        }

        private static bool fitsOnTrack(float pLateralPosition)
        {
            return getHalfTrackWidth() <= 0 || Mathf.Abs(pLateralPosition) <= getHalfTrackWidth();
        }

        private static float clampToTrack(float pLateralPosition)
        {
            float halfTrackWidth = getHalfTrackWidth();

            if (halfTrackWidth <= 0)
            {
                return pLateralPosition;
            }

            return Mathf.Clamp(pLateralPosition, -halfTrackWidth, halfTrackWidth);
        }

        #endregion

        #region Pit stop

        private void checkPitStopFeatures()
        {
            switch (_segmentBehaviour.PitStopSetting)
            {
                case SegmentBehaviour.PitStopFeature.CheckForPitStop:
                    checkAIPitStop();
                    break;
                case SegmentBehaviour.PitStopFeature.EnteringPitLane:
                    checkAIPitStop();
                    if (wantToJoinPitLane())
                    {
                        startBrakingForPitLane();
                    }
                    break;
                case SegmentBehaviour.PitStopFeature.IsStartPitStop:
                    checkAIPitStop();
                    if (wantToJoinPitLane())
                    {
                        joinPitLane();
                    }
                    break;
            }
        }

        //Un rider IA change ses pneus quand la météo ne leur convient plus (une fois par tour)
        private void checkAIPitStop()
        {
            if (_myPackage.isPlayerPackage || _myPackage.PitStopWanted || !_myPackage.CanChangeTire || _aiPitStopCheckLap == _myPackage.laps)
            {
                return;
            }

            _aiPitStopCheckLap = _myPackage.laps;

            bool rainTires = _myPackage.tireChoice == wheelsController.TireTypes.Rain;

            if (isWetWeather() != rainTires)
            {
                _myPackage.checkPitStopForAIRider();
            }
        }

        private static bool isWetWeather()
        {
            return RaceManager.CurrentWeatherState == RaceManager.WeatherState.Rainy || RaceManager.CurrentWeatherState == RaceManager.WeatherState.Storm;
        }

        private bool wantToJoinPitLane()
        {
            return _myPackage.PitStopWanted && !_myPackage.startBeforeFinishLine && !GameGmanager.raceController.FirstMotoHasArrived && _myPackage.laps < RaceManager.CurrentTrackNumberOfLaps;
        }

        private void startBrakingForPitLane()
        {
            if (_goingToPitLane)
            {
                return;
            }

            _goingToPitLane = true;
            _pitLaneSpeed = RaceManager.PitStopSpline.Segments[0].GetComponent<SegmentBehaviour>().getMinSpeedBySegment();
            targetSpeed = _pitLaneSpeed;

            EnteringPitLane = true;
            _myPackage.StartBrakeForEnteringPitLaneRoutine();
        }

        private void joinPitLane()
        {
            startBrakingForPitLane();

            CurvySpline pitStopSpline = RaceManager.PitStopSpline;

            _pitEntryDistance = _myPackage.getSplineDistance(_myPackage.splineDistance);
            _myPackage.PitStopSplineDistance = pitStopSpline.TFToDistance(pitStopSpline.GetNearestPointTF(_myPackage.transform.position - pitStopSpline.transform.position));
            _myPackage.WaySplineIsSelected = false;
            _myPackage.inPit = true;
            _myPackage.lateralPosition = 0;
            _myPackage.myBike.lateralForce = 0;
            targetLateralPos = 0;

            stopDuels();

            UIManager.standingsController.setPit(_myPackage, _myPackage.isPlayerPackage);

            choosePitBox();
            updateSegment();
        }

        //Box de l'équipe : celui de devant s'il est libre, sinon celui de derrière
        private void choosePitBox()
        {
            _pitBoxDone = false;
            _pitBoxStopDistance = -1;
            AheadPitBoxChosen = false;

            CurvySplineSegment boxSegment = findPitBoxSegment();
            TeamData team = GameGmanager.globalTeamsController.GetRiderDataByName(_name).team;

            if (!team.aheadPitBoxTaken)
            {
                team.aheadPitBoxTaken = true;
                AheadPitBoxChosen = true;
                _pitBoxStopDistance = boxSegment.Distance + boxSegment.LocalFToDistance(RaceManager.AheadLocalFValueInPitBox);
            }
            else
            {
                CurvySplineSegment previousSegment = boxSegment.PreviousControlPoint;
                _pitBoxStopDistance = previousSegment.Distance + previousSegment.LocalFToDistance(RaceManager.BehindLocalFValueInPitBox);
            }
        }

        private CurvySplineSegment findPitBoxSegment()
        {
            SegmentBehaviour.PitStopFeature teamPitStopBox = SegmentBehaviour.PitStopFeature.PlayerPitStopBox;

            if (!_myPackage.isPlayerPackage)
            {
                int teamID = GameGmanager.globalTeamsController.GetRiderDataByName(_name).team.Information.TeamID;
                teamPitStopBox = SegmentBehaviour.PitStopFeature.PitStopBox1 + (teamID - 1);
            }

            foreach (CurvySplineSegment pitSegment in RaceManager.PitStopSpline.Segments)
            {
                if (pitSegment.GetComponent<SegmentBehaviour>().PitStopSetting == teamPitStopBox)
                {
                    return pitSegment;
                }
            }

            return null;
        }

        private void rideInPitLane()
        {
            float distance = _myPackage.PitStopSplineDistance;

            //Limiteur de vitesse de la pit lane
            targetSpeed = _segmentBehaviour.getMinSpeedBySegment();
            targetLateralPos = 0;

            if (HasToLeavePitBox)
            {
                NeedToJoinPitBox = false;
                _pitBoxDone = true;
            }

            if (!_pitBoxDone && distance >= _pitBoxStopDistance - PIT_BOX_APPROACH_DISTANCE)
            {
                joinPitBox(distance);
                return;
            }

            //La moto lit la piste un mètre devant elle (PackageBehaviour.setAngle) : elle quitte la pit lane avant son dernier mètre
            if (distance + 1 >= RaceManager.PitStopSpline.Length)
            {
                leavePitLane();
            }
        }

        private void joinPitBox(float pDistance)
        {
            if (!NeedToJoinPitBox)
            {
                //Le joueur a annulé l'arrêt : la moto traverse la pit lane sans s'arrêter
                if (!_myPackage.PitStopWanted && !_myPackage.WantNewTire && !_myPackage.WantBikeRepairs)
                {
                    releasePitBox();
                    _pitBoxDone = true;
                    return;
                }

                NeedToJoinPitBox = true;
            }

            float progress = Mathf.Clamp01((pDistance - (_pitBoxStopDistance - PIT_BOX_APPROACH_DISTANCE)) / PIT_BOX_APPROACH_DISTANCE);

            _myPackage.lateralPosition = Mathf.Lerp(0, getPitBoxShift(), progress);
            targetSpeed = Mathf.Max(targetSpeed * (1 - progress), PIT_BOX_MIN_SPEED);

            if (pDistance >= _pitBoxStopDistance)
            {
                stopInPitBox();
            }
        }

        private void stopInPitBox()
        {
            _myPackage.PitStopSplineDistance = _pitBoxStopDistance;
            _myPackage.lateralPosition = getPitBoxShift();
            _myPackage.PitStopWanted = false;
            updateSegment();

            //La routine de remplacement retire elle-même la moto du segment de son box
            _countedSegment = null;

            MotoReplacement = true;
            _myPackage.StartMotoReplacementRoutine();
        }

        private void releasePitBox()
        {
            if (AheadPitBoxChosen)
            {
                GameGmanager.globalTeamsController.GetRiderDataByName(_name).team.aheadPitBoxTaken = false;
                AheadPitBoxChosen = false;
            }
        }

        private void leavePitLane()
        {
            CurvySpline waySpline = RaceManager.waySpline;
            float exitDistance = RaceManager.WaySplineEndPitStop != null ? RaceManager.WaySplineEndPitStop.Distance : RaceManager.PitStopDistance;

            //La moto garde sa position réelle à côté de la piste
            Vector3 splinePosition = waySpline.InterpolateByDistanceFast(exitDistance) + waySpline.transform.position;
            float lateralPosition = Mathf.Sign(_myPackage.getLaterality(splinePosition)) * -1 * Vector3.Distance(splinePosition, _myPackage.transform.position);

            _myPackage.WaySplineIsSelected = true;

            //La ligne d'arrivée est passée dans la pit lane : le tour est compté au prochain déplacement de la moto
            _myPackage.splineDistance = exitDistance < _pitEntryDistance ? exitDistance + waySpline.Length : exitDistance;
            _myPackage.lateralPosition = clampToTrack(lateralPosition);
            _myPackage.myBike.lateralForce = 0;
            _myPackage.inPit = false;

            _goingToPitLane = false;
            NeedToJoinPitBox = false;
            AheadPitBoxChosen = false;
            _pitBoxStopDistance = -1;

            updateSegment();

            //En sortie de pit lane, la moto reste sur le côté jusqu'au segment suivant
            _leavingPitLane = true;
            _leavingPitLaneLateralPosition = clampToTrack(_myPackage.lateralPosition * RaceManager.LeavingPitStopShiftMultiplicator);
            targetLateralPos = _leavingPitLaneLateralPosition;

            UIManager.standingsController.resetGapTxtColor(_myPackage);
        }

        private static float getPitBoxShift()
        {
            return RaceManager.BoxDirection == RaceManager.TranslateDirection.Right ? RaceManager.ShiftValueInPitBox : -RaceManager.ShiftValueInPitBox;
        }

        #endregion

        #region Failures

        //Panne prévue par RaceManager pour ce tour et ce segment
        private void checkFailures()
        {
            if (!_myPackage.WillHaveFailure || _myPackage.startBeforeFinishLine)
            {
                return;
            }

            int lapNumber = _myPackage.laps + 1;
            int segmentNumber = _segmentBehaviour.SegmentNumber;

            if (lapNumber < _myPackage.FailureLapNumber || (lapNumber == _myPackage.FailureLapNumber && segmentNumber < _myPackage.FailureSegmentNumber))
            {
                return;
            }

            switch (_myPackage.FailureType)
            {
                case RaceManager.FailureTypes.Engine:
                    bool failureSegmentPassed = lapNumber > _myPackage.FailureLapNumber || segmentNumber > _myPackage.FailureSegmentNumber;
                    float localF = failureSegmentPassed ? 1 : _currentLocalF;

                    if (!_engineFailureAnnounced && localF >= BikesManager.EngineFailureLocalFValue)
                    {
                        announceEngineFailure();
                    }

                    if (_engineFailureAnnounced && localF >= BikesManager.EngineStopLocalFValue)
                    {
                        stopEngine();
                    }
                    break;
                case RaceManager.FailureTypes.Part:
                    triggerPartFailure();
                    break;
                case RaceManager.FailureTypes.Tire:
                    triggerFlatTire();
                    break;
                default:
                    _myPackage.WillHaveFailure = false;
                    break;
            }
        }

        private void announceEngineFailure()
        {
            _engineFailureAnnounced = true;
            _myPackage.engineFailureParticleSystem.Play();

            if (_myPackage.isPlayerPackage)
            {
                UIManager.SetEngineFailureBikeIcon(getPlayerRiderNumber());
                RaceManager.PlayEngineFailureSound();

                showFailureCommentary(() =>
                {
                    UIManager.commentaryUIController.setEngineFailureCommentary(_name, true);
                    UIManager.ShowEngineFailureCommentary();
                });
            }
        }

        private void stopEngine()
        {
            _myPackage.WillHaveFailure = false;

            if (_myPackage.isPlayerPackage)
            {
                if (RaceCameraBehaviour.TopDownView)
                {
                    RaceCameraBehaviour.ResumeNormalView();
                }

                UIManager.raceSpeedController.setSpeed1();
                UIManager.DisableRiderPortraitButton(getPlayerRiderNumber());
                UIManager.DisplayRiderEngineFailureBkg(getPlayerRiderNumber());
            }

            _myPackage.EngineDead = true;
            _myPackage.StartEngineStopRoutine();
        }

        private void triggerPartFailure()
        {
            _myPackage.WillHaveFailure = false;
            _myPackage.SabotageModificator = 1 - GameGmanager.raceController.PartFailureSpeedLossPercentage / 100;
            _myPackage.HasPartFailure = true;
            _myPackage.partFailureParticleSystem.Play();

            if (_myPackage.isPlayerPackage)
            {
                UIManager.SetPartFailureBikeIcon(getPlayerRiderNumber());
                UIManager.EnableRiderPitStopButton(getPlayerRiderNumber());
                RaceManager.PlayPartFailureSound();

                showFailureCommentary(() =>
                {
                    UIManager.commentaryUIController.setPartFailureCommentary(_name, true);
                    UIManager.ShowPartFailureCommentary();
                });
            }
            else
            {
                //Le rider IA va au stand pour réparer
                _myPackage.PitStopWanted = true;
                _myPackage.WantBikeRepairs = true;
            }
        }

        private void triggerFlatTire()
        {
            _myPackage.WillHaveFailure = false;
            _myPackage.SabotageModificator = 1 - GameGmanager.raceController.FlatTireSpeedLossPercentage / 100;
            _myPackage.HasTireFailure = true;
            _myPackage.CanChangeTire = true;
            _myPackage.tireFailureParticleSystem.Play();

            if (_myPackage.isPlayerPackage)
            {
                UIManager.SetFlatTireBikeIcon(getPlayerRiderNumber());
                UIManager.EnableRiderPitStopButton(getPlayerRiderNumber());
                RaceManager.PlayTireFailureSound();

                showFailureCommentary(() =>
                {
                    UIManager.commentaryUIController.setFlatTireCommentary(_name, true);
                    UIManager.ShowFlatTireCommentary();
                });
            }
            else
            {
                //Le rider IA va au stand changer son pneu, pour un pneu adapté à la météo
                _myPackage.PitStopWanted = true;
                _myPackage.WantNewTire = true;

                if (isWetWeather())
                {
                    _myPackage.PitStopTireChoice = wheelsController.TireTypes.Rain;
                }
                else if (_myPackage.tireChoice == wheelsController.TireTypes.Rain || _myPackage.tireChoice == wheelsController.TireTypes.None)
                {
                    _myPackage.PitStopTireChoice = wheelsController.TireTypes.Medium;
                }
                else
                {
                    _myPackage.PitStopTireChoice = _myPackage.tireChoice;
                }
            }
        }

        //Commentaire de la panne d'un rider du joueur (pas pendant le drapeau noir)
        private static void showFailureCommentary(System.Action pShowCommentary)
        {
            if (BikesManager.BlackFlag)
            {
                return;
            }

            RaceManager.StopCommentaryRoutine();
            RaceManager.StopCommentaryRoutineWithDelay();
            pShowCommentary();
            RaceManager.StartCommentaryRoutineWithDelay();
        }

        #endregion

        #region UI

        private void updateViews()
        {
            if (_myPackage.isPlayerPackage)
            {
                UIManager.UpdateDelays.updateCurrentSpeedView(_myPackage, getPlayerRiderNumber());
            }

            if (_myPackage == UIManager.motoChosen)
            {
                UIManager.updateCurrentDistanceView();
                UIManager.updateDebugCurrentSpeedView();
            }
        }

        //Rider 1 ou rider 2 de l'équipe du joueur
        private int getPlayerRiderNumber()
        {
            return PlayerManager.getPlayerMoto1() == _myPackage ? 1 : 2;
        }

        #endregion
    }
}
