/*
 * Abstract base for controllers tied to one PackageBehaviour: the constructor stores it for
 * subclasses, which implement the start and update steps.
 */
using UnityEngine;
using TaldeNix.GALMELIA.Behaviours;
using TaldeNix.GALMELIA.Behaviours.Managers;

namespace TaldeNix.GALMELIA.Controllers
{
    public abstract class BasePackageController
    {
        protected PackageBehaviour _myPackage;

        public BasePackageController(PackageBehaviour pPackageBehaviour)
        {
            _myPackage = pPackageBehaviour;
        }

        public abstract void start();

        public abstract void update();
    }
}
