/*
 * Checks its own Canvas every frame and asks the main scene manager to display the standings menu
 * once each time that canvas becomes active and enabled. The flag is cleared when the canvas is
 * hidden, so the next time it is shown, the display is triggered again.
 */
using UnityEngine;
using TaldeNix.GALMELIA.Behaviours.Managers;
using UnityEngine.UI;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;

namespace TaldeNix.GALMELIA.Behaviours
{
    public class StandingsMenuBehaviour : MonoBehaviour
    {
        private bool canvasIsEnable = false;

        void Start()
        {

        }

        void Update()
        {
            checkCanvasEnabling();
        }

        private void checkCanvasEnabling()
        {
            if(canvasIsEnable == false && gameObject.GetComponent<Canvas>().isActiveAndEnabled == true)
            {
                canvasIsEnable = true;
                MainSceneGlobalSmanager.displayStandingsMenu();
            }else if(canvasIsEnable == true && gameObject.GetComponent<Canvas>().isActiveAndEnabled == false)
            {
                canvasIsEnable = false;
            }
        }

    }
}
