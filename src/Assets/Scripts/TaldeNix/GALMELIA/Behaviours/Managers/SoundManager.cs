using UnityEngine;
using UnityEngine.Audio;

namespace TaldeNix.GALMELIA.Behaviours.Managers {
	public class SoundManager : MonoBehaviour {

		float _previousAmbienceVolume;
		float _previousMusicVolume;

		#region Variables & References

		[Header("Sound Manager")]
		[Space(5)]
		//MasterMixer important pour désactiver l'ambience en cas de changement (ex: Team-Race)
		[SerializeField] private AudioMixer _masterMixer;

		#endregion


		#region Métodos
		
		/// <summary>
		/// Mute l'ambience
		/// </summary>
		public void MuteAmbience()
		{
			// Saves the current level before muting to -80 dB. Calling Mute twice overwrites the
			// saved level with -80, so Reactivate then stays silent. Before any Mute the stored
			// value is 0 dB. The music pair behaves the same.
			_masterMixer.GetFloat("AmbienceVolume", out _previousAmbienceVolume);
			_masterMixer.SetFloat("AmbienceVolume", -80);
		}

		/// <summary>
		/// Rétablit l'ambience
		/// </summary>
		public void ReactivateAmbience()
		{
			_masterMixer.SetFloat("AmbienceVolume", _previousAmbienceVolume);
		}

		/// <summary>
		/// Mute la music
		/// </summary>
		public void MuteMusic()
		{
			_masterMixer.GetFloat("MusicVolume", out _previousMusicVolume);
			_masterMixer.SetFloat("MusicVolume", -80);
		}

		/// <summary>
		/// Rétablit la music
		/// </summary>
		public void ReactivateMusic()
		{
			_masterMixer.SetFloat("MusicVolume", _previousMusicVolume);
		}

		#endregion

	}
}
