/*
 * Rider component that pairs saved identity, characteristics, statistics and status groups with
 * per-weekend session state that is not serialized. Free practice and qualifying code fills the
 * lap time arrays, the Reset methods zero them between sessions, and the getters sort them to
 * return the lowest entry. Race state such as time, crash data, laps finished, grid order and
 * failures sits in private fields behind plain properties. SetPlayerStats and getBikeManufacturer
 * both read the rider's team, so team must be assigned before either is called.
 */
using UnityEngine;
using System;
using TaldeNix.GALMELIA.Behaviours.Managers;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;
using TaldeNix.GALMELIA.Data;

[Serializable]
public class RiderData : MonoBehaviour
{
	public RiderInformation Information = new RiderInformation();
	public RiderCharacteristics Characteristics = new RiderCharacteristics();
	public RiderStatistics Statistics = new RiderStatistics();
	public RiderTraits Traits;
	public RiderContractStatus ContractStatus;
	public RiderHealthStatus HealthStatus;
	public RiderMoraleStatus MoraleStatus;

	/// <summary>
	/// Not serialized, so it has to be assigned at runtime; SetPlayerStats and getBikeManufacturer
	/// both read it.
	/// </summary>
	[NonSerialized] public TaldeNix.GALMELIA.Data.TeamData team; 
	
	/// <summary>
	/// Holds three free practice times; getBestFreePracticeLapTimes sorts this array in place, so
	/// slot order is lost after that call.
	/// </summary>
	[NonSerialized] public float[] freePracticeLapTimes = new float[3]; // les temps de free pratice du rider en cours 
	[NonSerialized] public float[] bestFreePracticeLapTimes = new float[3];
	/// <summary>
	/// Two qualifying times; getBestQualifyingTime sorts a copy, so the order kept here stays as
	/// recorded.
	/// </summary>
	[NonSerialized] public float[] qualifyingTimes = new float[2];
	
	[NonSerialized] public int startTireChoice = 1;

	/// <summary>
	/// These fields are skipped by Unity serialization, so each new instance starts from the
	/// initializers rather than carrying values over.
	/// </summary>
	[NonSerialized]private float _raceTime;
	[NonSerialized]private bool _hasCrashed = false;
	[NonSerialized]private bool _hasCrashedInBlackFlagLap = false;
	[NonSerialized]private float _crashSpeed = 0;
	[NonSerialized]private int _numberOfLapsFinished = 0;
	
	/// <summary>
	/// 2 variables representant le rider pour la free pratices et les qualif
	/// elle est utilisée pour choisir les attributs du rider en fonction
	/// de si on a fait de mauvaise free pratices ou si on a fait des bonnes qualifs
	/// </summary>
	[NonSerialized]private float _bestFreePracticeTime;
	[NonSerialized]private float _bestQualifyingTime;
	[NonSerialized]private int _orderInStartingGrid;


	
	[NonSerialized]private bool _hadEngineFailure = false;
	[NonSerialized]private bool _hadPartFailure = false;
	[NonSerialized]private bool _hadFlatTire = false;
	
	/// <summary>
	/// These are plain pass-through properties with no checks, so any value, including negatives,
	/// is stored as given.
	/// </summary>
	public float raceTime { get { return _raceTime; } set { _raceTime = value; } }
	public bool HasCrashed { get { return _hasCrashed; } set { _hasCrashed = value; } }
	public bool HasCrashedInBlackFlagLap { get { return _hasCrashedInBlackFlagLap; } set { _hasCrashedInBlackFlagLap = value; } }
	public float CrashSpeed { get { return _crashSpeed; } set { _crashSpeed = value; } }
	public int NumberOfLapsFinished { get { return _numberOfLapsFinished; } set { _numberOfLapsFinished = value; } }
	
	public float BestFreePracticeTime { get { return _bestFreePracticeTime; } set { _bestFreePracticeTime = value; } }
	public float BestQualifyingTime { get { return _bestQualifyingTime; } set { _bestQualifyingTime = value; } }
	public int OrderInStartingGrid { get { return _orderInStartingGrid; } set { _orderInStartingGrid = value; } }

	public bool HadEngineFailure { get { return _hadEngineFailure; } set { _hadEngineFailure = value; } }
	public bool HadPartFailure { get { return _hadPartFailure; } set { _hadPartFailure = value; } }
	public bool HadFlatTire { get { return _hadFlatTire; } set { _hadFlatTire = value; } }

	/// <summary>
	/// Reset le tableaux de temps de free practice
	/// </summary>
	public void ResetFreePracticeLapTimes() {
		
		// After a reset every slot is 0, so the best-time getter returns 0 until real times are
		// written, and any slot left at 0 wins the sort.
		for (int i = 0; i < freePracticeLapTimes.Length; i++) {
			freePracticeLapTimes [i] = 0.0f;
		}
	}
	
	/// <summary>
	/// Resets the best free practice lap times array
	/// </summary>
	public void ResetBestFreePracticeLapTimes() {
		
		for (int i = 0; i < bestFreePracticeLapTimes.Length; i++) {
			bestFreePracticeLapTimes[i] = 0.0f;
		}
	}
	
	/// <summary>
	/// Resets les temps de qualif
	/// </summary>
	public void ResetQualifyingTimes() {
		
		for (int i = 0; i < qualifyingTimes.Length; i++) {
			qualifyingTimes [i] = 0.0f;
		}
	}
	
	/// <summary>
	/// Retourne le meilleur temps de free practice
	/// </summary>
	/// <returns>le meilleur temps de free practice</returns>
	public float getBestFreePracticeLapTimes()
	{
		// Sorts the field itself in ascending order so the smallest time lands at index 0. For
		// example, {95.2, 93.8, 94.1} becomes {93.8, 94.1, 95.2} and 93.8 is returned, and later
		// reads of the array see that sorted order.
		Array.Sort (freePracticeLapTimes, delegate(float a, float b) {
			return a.CompareTo(b); 
		}
		);
		
		return freePracticeLapTimes [0];
	}
	
	public float getBestFreePracticeTime() {
		
		// Uses the same in-place ascending sort, here on bestFreePracticeLapTimes, and returns its
		// lowest entry; zeroed slots come first.
		Array.Sort (bestFreePracticeLapTimes, delegate(float a, float b) {
			return a.CompareTo(b); 
		}
		);
		
		return bestFreePracticeLapTimes [0];
	}
	
	public float getBestQualifyingTime()
	{

		float[] sortedTimes = new float[2];
		// If the field was replaced by an array of another length, its first two entries are
		// copied into a fresh two-slot array and stored back, which trims longer arrays. An array
		// shorter than two fails on these index reads.
		if(qualifyingTimes.Length != 2){

			sortedTimes[0] = qualifyingTimes[0];
			sortedTimes[1] = qualifyingTimes[1];
			qualifyingTimes = (float[]) sortedTimes.Clone();
		}

		// Sorting a clone leaves qualifyingTimes in recorded order; for example, {82.4, 81.9}
		// returns 81.9 and the field is unchanged.
		sortedTimes = (float[]) qualifyingTimes.Clone ();

		Array.Sort (sortedTimes, delegate(float a, float b) {
			return a.CompareTo(b); 
		}
		);

		
		return sortedTimes [0];
	}

	public void SetPlayerStats(string pName, float pCornerEntry, float pCornerExit, float pTopSpeed)
	{
		// Only a player team's rider takes these values; for other teams the call returns without
		// changing anything.
		if(!team.isPlayerTeam){ return; }

		// Only the current characteristics and name are written, and the Base values are left as
		// they were.
		Characteristics.CornerEntry = pCornerEntry;
		Characteristics.CornerExit = pCornerExit;
		Characteristics.TopSpeed = pTopSpeed;

		Information.Name = pName;
	}

	//Bike Manufacturer (utilisé pour l'IA et le joueur)
	public string getBikeManufacturer()
	{
		GameObject bikeGO;
		// Rider 1 reads its bike ID from the team's Crew1, any other rider from Crew2. IDs are
		// one-based, so ID 1 reads the first manufacturer entry.
		if(Information.IsRider1){
			bikeGO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.ManufacturersArrayList [team.Crew1.Bike1ID - 1];}
		else{
			bikeGO = (GameObject) MainSceneGlobalSmanager.saveDatasManager.ManufacturersArrayList [team.Crew2.Bike2ID - 1];}	
		// The entry is cast to GameObject and must carry a BikeData component, whose manufacturer
		// string is returned.
		return bikeGO.GetComponent<BikeData>().Information.Manufacturer;
	}
}

//Rider Informations
[Serializable]
public class RiderInformation
{
	public int RiderID;
	public RosterManager.Gender Gender;
	public string Name;
	public int RaceNumber;
	public GameObject ModelPrefab;
	public int Age;
	public int MonthlyWage;
	public int BaseMonthlyWage;
	public string Country;
	public RosterManager.Tiers Tier;
	/// <summary>
	/// Chooses which crew slot getBikeManufacturer reads the bike ID from.
	/// </summary>
	public bool IsRider1 = false;
}

//Rider Characteristics
[Serializable]
public class RiderCharacteristics
{
	/// <summary>
	/// There are no defaults here, so these are zero until set; SetPlayerStats writes only the
	/// three current values.
	/// </summary>
	public float CornerEntry;
	public float CornerExit;
	public float TopSpeed;
	public float BaseCornerEntry;
	public float BaseCornerExit;
	public float BaseTopSpeed;
}

//Rider Statistics
[Serializable]
public class RiderStatistics
{
	//race
	[NonSerialized]public int CurrentRacePoints = 0;
	public int CurrentChampionshipPointsInt = 0;
	public int AllTimeChampionshipPointsInt = 0;
	public int CurrentSeasonRaceWinsInt = 0;
	public int AllTimeRaceWinsInt = 0;
	
	public int CurrentSeasonPodiumsInt = 0;
	public int AllTimePodiumsInt = 0;
	public int ChampionshipsWonInt = 0;
	public int CurrentSeasonCrashesInt = 0;
	public int LastSeasonCrashesInt = 0;
	public int AllTimeCrashesInt = 0;
	public int CurrentSeasonLapRecordsInt = 0;
	public int AllTimeLapRecordsInt = 0;
	public int CurrentSeasonPolePositionsInt = 0;
	public int AllTimePolePositionsInt = 0;
}

//Rider Traits
[Serializable]
public class RiderTraits
{
	public bool QuickStarter = false;
	public bool LateBird = false;
	public bool RainMaster = false;
	public bool SundayMan = false;
	public bool TireManager = false;
}

//Rider Contract Status
[Serializable]
public class RiderContractStatus
{
	/// <summary>
	/// Available starts true and the other three false; the flags are separate booleans, so callers
	/// must keep them consistent.
	/// </summary>
	public bool Hired = false;
	public bool HiredInOtherTeam = false;
	public bool Unavailable = false;
	public bool Available = true;
}
//Rider Status
[Serializable]
public class RiderHealthStatus
{
	public bool Injured = false;
	public bool Ill = false;
	public bool Dead = false;
	public bool Ok = true;
}

//Rider Morale Status
[Serializable]
public class RiderMoraleStatus
{
	public bool High = false;
	public bool Low = false;
	public bool Medium = true;
}
