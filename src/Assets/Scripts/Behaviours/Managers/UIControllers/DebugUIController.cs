/*
 * Hooks up two debug buttons. One forces a crash check of 100 on the selected player bike; the
 * other toggles BikesManager.Mindblast while hiding or showing the mesh renderer of each bike in
 * BikesManager.motos. init must be called before the buttons do anything. Each extra call adds
 * another listener, so one click would then run the handler more than once.
 */
using UnityEngine;
using UnityEngine.UI;

namespace TaldeNix.GALMELIA.Behaviours.Managers.UIControllers {

    [System.Serializable]
    public class DebugUIController {
        
        // SERIALIZED FIELDS
        [SerializeField] [Tooltip("Bouton pour faire crasher la moto du player")] private Button _crashDemoBtn;
        [SerializeField] [Tooltip("Le minblast total")] private Button _mindlastBtn;

        //----------------------------------------------------------------------------------------------//

        public void init () {
            _crashDemoBtn.onClick.AddListener(() => { clickCrashDemoBtn(_crashDemoBtn); }); 
            _mindlastBtn.onClick.AddListener(() => { DoMindblast(_mindlastBtn); }); 
        }
        
        private void clickCrashDemoBtn(Button pButtonTrigger) {
            PlayerManager.getSelectedPlayerMoto().checkCrash(100.0f);
        }

        private void DoMindblast(Button pButtonTrigger) {
            // The flag is read first to choose the direction, so one click hides all meshes and
            // the next click shows them again.
            if (!BikesManager.Mindblast) {
                BikesManager.Mindblast = true;
                foreach (PackageBehaviour moto in BikesManager.motos) {
                    moto.motoMeshRenderer.enabled = false;
                }
            } else {
                foreach (PackageBehaviour moto in BikesManager.motos) {
                    moto.motoMeshRenderer.enabled = true;
                }
                BikesManager.Mindblast = false;
            }
        }
        
    }
}
