/*
 * Plain serializable settings object, not a component, holding tuning values for bike lean timing
 * and for how a crashed rider moves relative to the bike.
 */
using UnityEngine;

namespace TaldeNix.GALMELIA.Behaviours.GlobalManagers.GameControllers
{
	[System.Serializable]
	public class BikesController  {

		[Header("Valeurs pour le lean des motos"), Space(2), Tooltip("Le calcul de l'angle des motos sera effectué toutes les x secondes")]
		public float secondsBeforeCalculatingNewAngle = 0.01f;

		/// <summary>
		/// The value is applied every update, so at 60 updates a second the default 0.02 adds up to
		/// 1.2 units a second.
		/// </summary>
		[Space(10), Header("Valeurs pour le crash d'un rider"), Tooltip("Valeur de translation en X du rider par rapport à sa moto (se fait tout les update, doit être très petit par conséquent")]
		public float translateValueOnX = 0.02f;
		/// <summary>
		/// With the default of 2, a bike rotation of 90 degrees gives the rider 45.
		/// </summary>
		[Tooltip("La rotation du rider qui a crash sera X fois moins prononcée que celle de sa moto")]
		public float divideValueRiderRotation = 2;
	}
}
