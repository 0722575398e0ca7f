using TaldeNix.GALMELIA.Behaviours.GlobalManagers;
using TaldeNix.GALMELIA.Behaviours.Managers;
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours
{
    /// <summary>
    /// In the top-down view, swaps each package's bike, rider, shadow and disk renderers for a flat
    /// pellet, and places the pellets by race position.
    /// </summary>
    public class PelletBehaviour : MonoBehaviour
    {

        private const string POSITION_TEXTURE_PATH_PREFIX = "Textures/Positions/TEX_Pos";

        public static void showPellets()
        {
            //Player packages first because of the pellets' rendering on top of each other
            foreach (PackageBehaviour moto in BikesManager.motos)
            {
                // Packages whose bike and rider have disappeared keep their renderers as they are
                // and get no pellet.
                if (moto.MotoAndRiderHaveDisappeared) continue;

                moto.motoMeshRenderer.enabled = false;
                moto.riderMeshRenderer.enabled = false;
                moto.shadowMeshRenderer.enabled = false;
                // Disabled for every package here, but hidePellets turns it back on only for
                // player packages.
                moto.playerDiskMeshRenderer.enabled = false;
                moto.pellet.SetActive(true);
            }
        }

        public static void hidePellets()
        {
            // Not compatible avec le flash
            if (!BikesManager.Mindblast)
            {
                // While BikesManager.Mindblast is set, nothing is restored and the pellets stay
                // shown.
                foreach (PackageBehaviour moto in BikesManager.motos)
                {
                    if(moto.MotoAndRiderHaveDisappeared) continue;

                    moto.motoMeshRenderer.enabled = true;
                    moto.riderMeshRenderer.enabled = true;
                    moto.shadowMeshRenderer.enabled = true;
                    moto.pellet.SetActive(false);
                    if (moto.isPlayerPackage)
                    {
                        moto.playerDiskMeshRenderer.enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// position is the 1-based race rank, 1 being the leader. Position 3 loads
        /// "Textures/Positions/TEX_Pos3"; Resources.Load returns null when no texture has that
        /// name.
        /// </summary>
        public static void UpdatePellet(PackageBehaviour moto, int position)
        {
            // Heights step by PelletUpValueOnY. With 10 motos and 0.6, AI pellets sit from 0
            // (position 10) up to 5.4 (position 1), and a player pellet sits at 7.2, or 9.0 when
            // ahead of the teammate. Player pellets therefore always stack above every AI pellet.
            if (moto.isPlayerPackage)
            {
                // On affiche la position dans le coin supérieur droit du pellet
                moto.pelletPositionQuadMeshRenderer.material.mainTexture = Resources.Load<Texture>(POSITION_TEXTURE_PATH_PREFIX + position);

                // On place le pellet du joueur sur le premier étage, ou sur le second 
                // en fonction de la position du joueur par rapport à ses coéquipiers
                if(!PlayerManager.checkIfPlayerRider2Exist())
                    moto.pellet.transform.localPosition = Vector3.zero + (Vector3.up * (BikesManager.motos.Length + 2) * RaceCameraBehaviour.PelletUpValueOnY);
                else
                    if (GameGmanager.globalTeamsController.GetRiderDataByName(moto.myRider.getName()).Information.IsRider1)
                    {
                        // A lower number means ahead, so whichever of the two player riders is
                        // ahead takes the upper floor (+5) and the other takes the lower one (+2).
                        if (position < BikesManager.getUserRider2Position())
                        {
                            moto.pellet.transform.localPosition = Vector3.zero + (Vector3.up * (BikesManager.motos.Length + 5) * RaceCameraBehaviour.PelletUpValueOnY);
                        }
                        else
                        {
                            moto.pellet.transform.localPosition = Vector3.zero + (Vector3.up * (BikesManager.motos.Length + 2) * RaceCameraBehaviour.PelletUpValueOnY);
                        }
                    }
                    else
                    {
                        if (position < BikesManager.getUserRider1Position())
                        {
                            moto.pellet.transform.localPosition = Vector3.zero + (Vector3.up * (BikesManager.motos.Length + 5) * RaceCameraBehaviour.PelletUpValueOnY);
                        }
                        else
                        {
                            moto.pellet.transform.localPosition = Vector3.zero + (Vector3.up * (BikesManager.motos.Length + 2) * RaceCameraBehaviour.PelletUpValueOnY);
                        }
                    }
                        
                   
            } else
            {
                // en 1ere pos, le pellet a une grosse taille (même que le joueur)
                if (position == 1)
                {
                    // Only the AI leader keeps the position badge and the larger scale, matching
                    // the player's pellet size.
                    moto.pelletPositionQuadMeshRenderer.enabled = true;
                    moto.pellet.transform.localScale = Vector3.one * RaceCameraBehaviour.FirstRiderAIPelletLocalScale;
                }
                else
                {
                    // sans la petite pastille de pos en haut à droite 
                    moto.pelletPositionQuadMeshRenderer.enabled = false;
                    // et avec une scale réduite
                    moto.pellet.transform.localScale = Vector3.one * RaceCameraBehaviour.RidersAIPelletLocalScale;
                }

                // Les autres motos s'empilent                
                moto.pellet.transform.localPosition = Vector3.zero + (Vector3.up * (BikesManager.motos.Length - position) * RaceCameraBehaviour.PelletUpValueOnY);

            }
            
        }
    }
}
