/*
 * Tracks the player's bikes during a race and applies their pre-race settings. addPlayerMoto grows
 * a static array of player packages and keeps the rider flagged as rider 1 at index 0. The first
 * Update then picks which bike the UI focuses, hides the loading screen, and copies attitude and
 * tire choices from GlobalManager strings onto the bikes and UI. Each attitude maps to one of
 * three speed tiers (stat modifier, tire wear, crash risk) taken from BikesManager. Every static
 * member goes through _INSTANCE, so Awake must have run before any of them is called.
 */
using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Controllers;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace TaldeNix.GALMELIA.Behaviours.Managers
{
    public class PlayerManager : MonoBehaviour
    {
        #region Instance

        /// <summary>
        /// Every static property and method dereferences this, so calling them before Awake throws.
        /// </summary>
        private static PlayerManager _INSTANCE;

        #endregion

        #region PrivatesFields
        /// <summary>
        /// Index into _playerMotos of the bike the UI focuses. It defaults to 0 and
        /// selectBestPlayerRider may move it to 1.
        /// </summary>
        private int _selectedMoto;

        /// <summary>
        /// Starts empty so Length checks work before any bike registers. addPlayerMoto replaces it
        /// with a larger copy on every add.
        /// </summary>
        private PackageBehaviour[] _playerMotos = new PackageBehaviour[0];

        // Toggle the boolean on the first frame of Game Scene only
        bool firstFrame = true;

        #endregion


        #region PublicProperties


        /// <summary>
        /// Reads and writes the instance field without a range check. An out-of-range value only
        /// surfaces later in getSelectedPlayerMoto.
        /// </summary>
        public static int SelectedMoto
        {
            get
            {
                return _INSTANCE._selectedMoto;
            }
            set
            {
                _INSTANCE._selectedMoto = value;
            }
        }

        #endregion

        #region UnityCalls

        void Awake()
        {
            if (_INSTANCE == null)
            {
                _INSTANCE = this;
            }
            else
            {
                throw new Exception("PlayerManager ne peut pas être instancier plus d'une fois!");
            }
        }

        void Start()
        {

        }

        /// <summary>
        /// Runs once, on the first Update. By then every object in the scene has gone through Awake
        /// and Start, so bikes registered there are already in the array.
        /// </summary>
        void Update()
        {
            if (firstFrame == true)
            {   
                // Player's bikes exists
                if (_INSTANCE._playerMotos.Length > 1)
                {
                    // Only with two player bikes. With zero or one, the loading screen is hidden
                    // directly and focus stays on index 0.
                    selectBestPlayerRider();
                }

                else
                {
                    UIManager.HideLoadingScreen();
                }

                // Both setups index _playerMotos[0], so at least one player bike must be
                // registered by the first frame.
                setStartAttitude();
                setStartTires();
                firstFrame = false;
                
            }
        }

        #endregion

        #region PrivateMethods
        /// <summary>
        /// Walks BikesManager.motos from the start and stops at the first player rider found,
        /// matching by rider name. If rider 1 comes first, focus stays at 0. If rider 2 comes
        /// first, focus moves to index 1 and the UI switches to rider 2. If neither name matches,
        /// the loading screen stays shown.
        /// </summary>
        private void selectBestPlayerRider()
        {
            // We try to select first rider for focus
            foreach (PackageBehaviour item in BikesManager.motos)
            {
                if (item.myRider.getName() == _INSTANCE._playerMotos[0].myRider.getName())
                {
                    UIManager.HideLoadingScreen();
                    break;
                }

                // If rider 1 is not in first pos, we select Rider 2 for focus
                else if (item.myRider.getName() == _INSTANCE._playerMotos[1].myRider.getName())
                {
                    // Written straight to the field, so the UI toggle below is the only other
                    // place the switch shows.
                    _INSTANCE._selectedMoto = 1;
                    UIManager.ToggleRiderBody(2);
                    UIManager.HideR2Body();
                    UIManager.HideLoadingScreen();
                    break;
                }
            }

        }

        /// <summary>
        /// The pre-race string "Overtake" maps to the Takeover attitude and "Neutral" or any
        /// unrecognised string to none. Each setter also applies the speed tier and updates the
        /// attitude label, and the button state is then aligned with it.
        /// </summary>
        private void setStartAttitude()
        {
            // we set the attitude of the player manager to match the attitude set in the Pre-Race before the race begins.                
            switch (GlobalManager.Team1RiderAttitudeString)
            {
                case "Follow":
                    setFollow(1);
                    UIManager.attitudeBtns.Rider1SelectedAttitude = RiderController.attitudes.Follow;
                    break;
                case "LetPass":
                    setLetpass(1);
                    UIManager.attitudeBtns.Rider1SelectedAttitude = RiderController.attitudes.Letpass;
                    break;
                case "Overtake":
                    setTakeover(1);
                    UIManager.attitudeBtns.Rider1SelectedAttitude = RiderController.attitudes.Takeover;
                    break;
                case "Defend":
                    setDefend(1);
                    UIManager.attitudeBtns.Rider1SelectedAttitude = RiderController.attitudes.Defend;
                    break;
                case "Neutral":
                    setNoneAttitude(1);
                    UIManager.attitudeBtns.Rider1SelectedAttitude = RiderController.attitudes.none;
                    break;
                default:
                    setNoneAttitude(1);
                    UIManager.attitudeBtns.Rider1SelectedAttitude = RiderController.attitudes.none;
                    break;
            }

            // Rider 2 is configured only when a second player bike is registered, otherwise
            // getPlayerMoto2 would index past the end.
            if (checkIfPlayerRider2Exist())
            {
                // we set the attitude of the player manager to match the attitude set in the Pre-Race before the race begins.                
                switch (GlobalManager.Team2RiderAttitudeString)
                {
                    case "Follow":
                        setFollow(2);
                        UIManager.attitudeBtns.Rider2SelectedAttitude = RiderController.attitudes.Follow;
                        break;
                    case "LetPass":
                        setLetpass(2);
                        UIManager.attitudeBtns.Rider2SelectedAttitude = RiderController.attitudes.Letpass;
                        break;
                    case "Overtake":
                        setTakeover(2);
                        UIManager.attitudeBtns.Rider2SelectedAttitude = RiderController.attitudes.Takeover;
                        break;
                    case "Defend":
                        setDefend(2);
                        UIManager.attitudeBtns.Rider2SelectedAttitude = RiderController.attitudes.Defend;
                        break;
                    case "Neutral":
                        setNoneAttitude(2);
                        UIManager.attitudeBtns.Rider2SelectedAttitude = RiderController.attitudes.none;
                        break;
                    default:
                        setNoneAttitude(2);
                        UIManager.attitudeBtns.Rider2SelectedAttitude = RiderController.attitudes.none;
                        break;
                }
            }

        }
        /// <summary>
        /// Any unrecognised string falls back to Medium tires. Every case sets the same white
        /// colour, so only the background letter differs between tire types.
        /// </summary>
        private void setStartTires()
        {
            // we set the tires of the player manager to match the tires set in the Pre-Race before the race begins.
            switch (GlobalManager.Team1TireChoiceString)
            {
                case "Soft":
                    getPlayerMoto1().tireChoice = wheelsController.TireTypes.Soft;
                    UIManager.bikeUIController.setTiresColor(Color.white, 1);
                    break;
                case "Medium":
                    getPlayerMoto1().tireChoice = wheelsController.TireTypes.Medium;
                    UIManager.bikeUIController.setTiresColor(Color.white, 1);
                    break;
                case "Hard":
                    getPlayerMoto1().tireChoice = wheelsController.TireTypes.Hard;
                    UIManager.bikeUIController.setTiresColor(Color.white, 1);
                    break;
                case "Rain":
                    getPlayerMoto1().tireChoice = wheelsController.TireTypes.Rain;
                    UIManager.bikeUIController.setTiresColor(Color.white, 1);
                    break;
                default:
                    getPlayerMoto1().tireChoice = wheelsController.TireTypes.Medium;
                    UIManager.bikeUIController.setTiresColor(Color.white, 1);
                    break;
            }

            // Set the Tire colors/tyle depending of the tires selected
            if (GameGmanager.DebugMode == false)
            {
                // Uses the first character of the stored string, so "Hard" gives "H". The string
                // must be non-empty. An unrecognised string still supplies its own first letter
                // although the tires were set to Medium.
                UIManager.bikeUIController.setTiresBkg("" + GlobalManager.Team1TireChoiceString[0], 1);
            }
            else
            {
                // In debug mode the background always shows "M", whatever the pre-race string
                // holds.
                UIManager.bikeUIController.setTiresBkg("M", 1);
            }


            if (checkIfPlayerRider2Exist())
            {
                // we set the tires of the player manager to match the tires set in the Pre-Race before the race begins.
                switch (GlobalManager.Team2TireChoiceString)
                {
                    case "Soft":
                        getPlayerMoto2().tireChoice = wheelsController.TireTypes.Soft;
                        UIManager.bikeUIController.setTiresColor(Color.white, 2);
                        break;
                    case "Medium":
                        getPlayerMoto2().tireChoice = wheelsController.TireTypes.Medium;
                        UIManager.bikeUIController.setTiresColor(Color.white, 2);
                        break;
                    case "Hard":
                        getPlayerMoto2().tireChoice = wheelsController.TireTypes.Hard;
                        UIManager.bikeUIController.setTiresColor(Color.white, 2);
                        break;
                    case "Rain":
                        getPlayerMoto2().tireChoice = wheelsController.TireTypes.Rain;
                        UIManager.bikeUIController.setTiresColor(Color.white, 2);
                        break;
                    default:
                        getPlayerMoto2().tireChoice = wheelsController.TireTypes.Medium;
                        UIManager.bikeUIController.setTiresColor(Color.white, 2);
                        break;
                }

                // Set the Tire colors/tyle depending of the tires selected
                if (GameGmanager.DebugMode == false)
                {
                    // Same rule as rider 1: the first character of Team2TireChoiceString, for
                    // example "Rain" gives "R".
                    UIManager.bikeUIController.setTiresBkg("" + GlobalManager.Team2TireChoiceString[0], 2);
                }
                else
                {
                    UIManager.bikeUIController.setTiresBkg("M", 2);
                }
            }
        }

        /// <summary>
        /// Rider number 1 selects bike 1 and any other value selects bike 2. The slowest tier's
        /// stat modifier, tire wear and crash risk are copied from BikesManager.
        /// </summary>
        public static void setFast(int riderNumber)
        {
            PackageBehaviour moto;

            if (riderNumber == 1)
                moto = getPlayerMoto1();
            else
                moto = getPlayerMoto2();

            moto.statsModificator = BikesManager.fastPercent;
            moto.wheelLifetimeModificator = BikesManager.fastWheelLifetimeLoss;
            moto.speedCrashRisk = BikesManager.crashRisk.FastCrashRisk;
        }

        /// <summary>
        /// Middle tier, used by Follow and Defend.
        /// </summary>
        public static void setFaster(int riderNumber)
        {
            PackageBehaviour moto;

            if (riderNumber == 1)
                moto = getPlayerMoto1();
            else
                moto = getPlayerMoto2();

            moto.statsModificator = BikesManager.fasterPercent;
            moto.wheelLifetimeModificator = BikesManager.fasterWheelLifetimeLoss;
            moto.speedCrashRisk = BikesManager.crashRisk.FasterCrashRisk;
        }

        // Player can choose to try to overtake
        public static void setFastest(int riderNumber)
        {
            // Top tier, used only by Takeover.
            PackageBehaviour moto;

            if (riderNumber == 1)
                moto = getPlayerMoto1();
            else
                moto = getPlayerMoto2();

            moto.statsModificator = BikesManager.fastestPercent;
            moto.wheelLifetimeModificator = BikesManager.fastestWheelLifetimeLoss;
            moto.speedCrashRisk = BikesManager.crashRisk.FastestCrashRisk;
        }

        /// <summary>
        /// The speed tier is applied before the attitude and label, so Takeover always runs at the
        /// fastest settings.
        /// </summary>
        public static void setTakeover(int riderNumber)
        {
            if (riderNumber == 1)
            {
                setFastest(riderNumber);
                getPlayerMoto1().myRider.setAttitude(RiderController.attitudes.Takeover);
                UIManager.attitudeBtns.updateAttitudeTxtView("Takeover",1);
            }
            else 
            {
                setFastest(riderNumber);
                getPlayerMoto2().myRider.setAttitude(RiderController.attitudes.Takeover);
                UIManager.attitudeBtns.updateAttitudeTxtView("Takeover", 2);

            }
        }

        /// <summary>
        /// Follow uses the middle "faster" tier, the same as Defend.
        /// </summary>
        public static void setFollow(int riderNumber)
        {
            if (riderNumber == 1)
            {
            setFaster(riderNumber);
            getPlayerMoto1().myRider.setAttitude(RiderController.attitudes.Follow);
            UIManager.attitudeBtns.updateAttitudeTxtView("Follow",1);
            }
            else
            {
                setFaster(riderNumber);
                getPlayerMoto2().myRider.setAttitude(RiderController.attitudes.Follow);
                UIManager.attitudeBtns.updateAttitudeTxtView("Follow",2);
            }
        }

        public static void setDefend(int riderNumber)
        {
            if (riderNumber == 1)
            {
                setFaster(riderNumber);
                getPlayerMoto1().myRider.setAttitude(RiderController.attitudes.Defend);
                UIManager.attitudeBtns.updateAttitudeTxtView("Defend",1);
            }
            else
            {
                setFaster(riderNumber);
                getPlayerMoto2().myRider.setAttitude(RiderController.attitudes.Defend);
                UIManager.attitudeBtns.updateAttitudeTxtView("Defend",2);
            }
        }

        /// <summary>
        /// The label text "Let Pass" differs from the enum name Letpass and from the pre-race
        /// string "LetPass".
        /// </summary>
        public static void setLetpass(int riderNumber)
        {
            if (riderNumber == 1)
            {
            setFast(riderNumber);
            getPlayerMoto1().myRider.setAttitude(RiderController.attitudes.Letpass);
            UIManager.attitudeBtns.updateAttitudeTxtView("Let Pass",1);
            }
            else
            {
                setFast(riderNumber);
                getPlayerMoto2().myRider.setAttitude(RiderController.attitudes.Letpass);
                UIManager.attitudeBtns.updateAttitudeTxtView("Let Pass", 2);
            }
        }

        /// <summary>
        /// Neutral shares the slowest tier with Let Pass.
        /// </summary>
        public static void setNoneAttitude(int riderNumber)
        {
            if (riderNumber == 1)
            {
                setFast(riderNumber);
                getPlayerMoto1().myRider.setAttitude(RiderController.attitudes.none);
                UIManager.attitudeBtns.updateAttitudeTxtView("Neutral",1);
            }
            else
            {
                setFast(riderNumber);
                getPlayerMoto2().myRider.setAttitude(RiderController.attitudes.none);
                UIManager.attitudeBtns.updateAttitudeTxtView("Neutral", 2);
            }

        }

        /// <summary>
        /// Packages that are not player packages are ignored. Each accepted one is copied into an
        /// array one slot longer. Example: rider 2 registers first and gives [R2]. Rider 1 then
        /// gives [R2, R1], index 0 is not rider 1, so the array is reversed to [R1, R2].
        /// </summary>
        public static void addPlayerMoto(PackageBehaviour pMoto)
        {
            if (pMoto.isPlayerPackage)
            {
                PackageBehaviour[] temp = _INSTANCE._playerMotos;

                _INSTANCE._playerMotos = new PackageBehaviour[_INSTANCE._playerMotos.Length + 1];

                int cpt = 0;
                foreach (PackageBehaviour item in temp)
                {
                    _INSTANCE._playerMotos[cpt++] = item;
                }

                _INSTANCE._playerMotos[temp.Length] = pMoto;

                // Set the moto of the player 1 on the pos 0 in the array. If not the best will be determine by the selectBestPlayerRider()
                if (_INSTANCE._playerMotos.Length > 1)
                {
                    // Looks up rider data by the name of the bike at index 0. That name must
                    // resolve in the global teams controller for the IsRider1 check to run.
                    if (!GameGmanager.globalTeamsController.GetRiderDataByName(_INSTANCE._playerMotos[0].myRider.getName()).Information.IsRider1)
                        Array.Reverse(_INSTANCE._playerMotos);
                }
            }
        }

        /// <summary>
        /// Becomes true once a second player package has been added.
        /// </summary>
        public static bool checkIfPlayerRider2Exist()
        {
            return _INSTANCE._playerMotos.Length > 1;
        }

        /// <summary>
        /// Refreshes BikesManager's list and then indexes by the selected bike. If the index is out
        /// of range, it logs and falls back to the first bike in BikesManager.motos, which need not
        /// belong to the player, or to null when that list is empty.
        /// </summary>
        public static PackageBehaviour getSelectedPlayerMoto()
        {
            BikesManager.INSTANCE.setMotos();
            try
            {
                return _INSTANCE._playerMotos[_INSTANCE._selectedMoto];
            }
            catch (System.IndexOutOfRangeException)
            {
                Debug.LogError("TaldeNix.Error : _INSTANCE._selectedMoto = " + _INSTANCE._selectedMoto);
                if (BikesManager.motos.Length == 0) { return null; }
                return BikesManager.motos[0];
            }
        }

        /// <summary>
        /// Refreshes BikesManager's list, then indexes directly with no fallback, so it throws when
        /// no player bike is registered.
        /// </summary>
        public static PackageBehaviour getPlayerMoto1()
        {
            BikesManager.INSTANCE.setMotos();
            return _INSTANCE._playerMotos[0];
        }

        /// <summary>
        /// Throws unless two player bikes are registered; callers guard with
        /// checkIfPlayerRider2Exist.
        /// </summary>
        public static PackageBehaviour getPlayerMoto2()
        {
            BikesManager.INSTANCE.setMotos();
            return _INSTANCE._playerMotos[1];
        }

        /// <summary>
        /// Returns false as soon as any player bike is neither crashed nor engine-dead. It is true
        /// only when all of them are out, and also true with no player bikes at all.
        /// </summary>
        public static bool playersRidersIsCrashed()
        {
            foreach (PackageBehaviour rider in _INSTANCE._playerMotos)
            {
                if (rider.inCrash == false && rider.EngineDead == false)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Here 0 selects bike 1 and any other value selects bike 2, unlike the attitude setters
        /// where 1 means bike 1. The pit-stop choice becomes the active tire, the UI letter is set
        /// and tire lifetime resets to 0. An unlisted tire type changes nothing.
        /// </summary>
        public static void ChangeTires(int riderNumber)
        {
            if (riderNumber == 0)
            {
                switch (getPlayerMoto1().PitStopTireChoice)
                {
                    case wheelsController.TireTypes.Soft:
                        getPlayerMoto1().tireChoice = wheelsController.TireTypes.Soft;
                        UIManager.bikeUIController.setTiresColor(Color.white, 1);
                        UIManager.bikeUIController.setTiresBkg("S", 1);
                        getPlayerMoto1().myBike.myWheels.tireLifetime = 0;
                        break;
                    case wheelsController.TireTypes.Medium:
                        getPlayerMoto1().tireChoice = wheelsController.TireTypes.Medium;
                        UIManager.bikeUIController.setTiresColor(Color.white, 1);
                        UIManager.bikeUIController.setTiresBkg("M", 1);
                        getPlayerMoto1().myBike.myWheels.tireLifetime = 0;
                        break;
                    case wheelsController.TireTypes.Hard:
                        getPlayerMoto1().tireChoice = wheelsController.TireTypes.Hard;
                        UIManager.bikeUIController.setTiresColor(Color.white, 1);
                        UIManager.bikeUIController.setTiresBkg("H", 1);
                        getPlayerMoto1().myBike.myWheels.tireLifetime = 0; 
                        break;
                    case wheelsController.TireTypes.Rain:
                        getPlayerMoto1().tireChoice = wheelsController.TireTypes.Rain;
                        UIManager.bikeUIController.setTiresColor(Color.white, 1);
                        UIManager.bikeUIController.setTiresBkg("R", 1);
                        getPlayerMoto1().myBike.myWheels.tireLifetime = 0; 
                        break;
                    default:
                        break;
                }
            }
            else
            {
                switch (getPlayerMoto2().PitStopTireChoice)
                {
                    case wheelsController.TireTypes.Soft:
                        getPlayerMoto2().tireChoice = wheelsController.TireTypes.Soft;
                        UIManager.bikeUIController.setTiresColor(Color.white, 2);
                        UIManager.bikeUIController.setTiresBkg("S", 2);
                        getPlayerMoto2().myBike.myWheels.tireLifetime = 0;
                        break;
                    case wheelsController.TireTypes.Medium:
                        getPlayerMoto2().tireChoice = wheelsController.TireTypes.Medium;
                        UIManager.bikeUIController.setTiresColor(Color.white, 2);
                        UIManager.bikeUIController.setTiresBkg("M", 2);
                        getPlayerMoto2().myBike.myWheels.tireLifetime = 0;
                        break;
                    case wheelsController.TireTypes.Hard:
                        getPlayerMoto2().tireChoice = wheelsController.TireTypes.Hard;
                        UIManager.bikeUIController.setTiresColor(Color.white, 2);
                        UIManager.bikeUIController.setTiresBkg("H", 2);
                        getPlayerMoto2().myBike.myWheels.tireLifetime = 0;
                        break;
                    case wheelsController.TireTypes.Rain:
                        getPlayerMoto2().tireChoice = wheelsController.TireTypes.Rain;
                        UIManager.bikeUIController.setTiresColor(Color.white, 2);
                        UIManager.bikeUIController.setTiresBkg("R", 2);
                        getPlayerMoto2().myBike.myWheels.tireLifetime = 0;
                        break;
                    default:
                        break;
                }
            }
        }

        #endregion
    }
}
