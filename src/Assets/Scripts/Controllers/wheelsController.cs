using TaldeNix.GALMELIA.Behaviours;
using TaldeNix.GALMELIA.Behaviours.Managers;
using UnityEngine;

namespace TaldeNix.GALMELIA.Controllers
{
    public class wheelsController : BasePackageController
    {
        public enum TireTypes
        {
            None,
            Soft,
            Medium,
            Hard,
            Rain
        }

        public wheelsController(PackageBehaviour pPackageBehaviour) : base(pPackageBehaviour)
        {
        }

        #region public getter

        //Usure du pneu : 0 = pneu neuf, 1 = la distance maximale du pneu a été parcourue (pneu complètement usé)
        public float tireLifetime { get; set; }

        //Bonus courant du pneu en pourcentage, selon son type et son usure
        public float currentWheelsStat
        {
            get { return getWheelsStat(_myPackage.tireChoice, tireLifetime); }
        }

        //Modificateur des stats de la moto donné par les pneus : bonus du pneu et perte d'adhérence selon l'eau sur la piste
        public float wheelsStatsModificator
        {
            get { return (1 + currentWheelsStat / 100) * _myPackage.WeatherPerformanceModificator; }
        }

        #endregion

        public override void start()
        {
        }

        public override void update()
        {
            wearTire();
            updateViews();
        }

        //Le pneu s'use avec la distance parcourue en course : plus vite sur une piste abrasive (distance max réduite),
        //selon l'attitude (vitesse), la météo et la conservation des pneus (power up)
        private void wearTire()
        {
            float tireMaxDistance = getTireMaxDistance(_myPackage.tireChoice);

            if (tireMaxDistance <= 0)
            {
                return;
            }

            float traveledDistance = _myPackage.myBike.baseSpeed * RaceManager.raceDeltaTime();
            float lifetimeModificator = _myPackage.wheelLifetimeModificator * _myPackage.weatherLifetimeModificator * (_myPackage.PowerUpLifetimeModificator / 100f);

            tireLifetime += traveledDistance / tireMaxDistance * lifetimeModificator;
        }

        private void updateViews()
        {
            if (_myPackage.isPlayerPackage)
            {
                int riderNumber = PlayerManager.getPlayerMoto1() == _myPackage ? 1 : 2;
                UIManager.bikeUIController.setTiresLifetime(1 - Mathf.Clamp01(tireLifetime), riderNumber);
            }

            if (_myPackage == UIManager.motoChosen)
            {
                UIManager.updateWheelLifetimeView();
                UIManager.updateCurrentTireStatView();
            }
        }

        #region Tires

        private static float getWheelsStat(TireTypes pTireType, float pTireLifetime)
        {
            float minStat;
            float maxStat;
            AnimationCurve tireCurve;

            switch (pTireType)
            {
                case TireTypes.Soft:
                    minStat = BikesManager.softTireMinStatMoficator;
                    maxStat = BikesManager.softTireMaxStatMoficator;
                    tireCurve = BikesManager.softTireCurve;
                    break;
                case TireTypes.Medium:
                    minStat = BikesManager.mediumTireMinStatMoficator;
                    maxStat = BikesManager.mediumTireMaxStatMoficator;
                    tireCurve = BikesManager.mediumTireCurve;
                    break;
                case TireTypes.Hard:
                    minStat = BikesManager.hardTireMinStatMoficator;
                    maxStat = BikesManager.hardTireMaxStatMoficator;
                    tireCurve = BikesManager.hardTireCurve;
                    break;
                case TireTypes.Rain:
                    minStat = BikesManager.rainTireMinStatMoficator;
                    maxStat = BikesManager.rainTireMaxStatMoficator;
                    tireCurve = BikesManager.rainTireCurve;
                    break;
                default:
                    //Pas encore de pneu choisi : aucun bonus
                    return 0;
            }

            //La courbe de durée de vie part de (0,1) pour un pneu neuf et arrive à (1,0) pour un pneu usé
            float lifetime = Mathf.Clamp01(pTireLifetime);
            float tireHealth = (tireCurve != null && tireCurve.keys.Length > 0) ? Mathf.Clamp01(tireCurve.Evaluate(lifetime)) : 1 - lifetime;

            return Mathf.Lerp(minStat, maxStat, tireHealth);
        }

        private static float getTireMaxDistance(TireTypes pTireType)
        {
            switch (pTireType)
            {
                case TireTypes.Soft:
                    return BikesManager.softTireMaxDistance;
                case TireTypes.Hard:
                    return BikesManager.hardTireMaxDistance;
                case TireTypes.Rain:
                    return BikesManager.rainTireMaxDistance;
                default:
                    return BikesManager.mediumTireMaxDistance;
            }
        }

        #endregion
    }
}
