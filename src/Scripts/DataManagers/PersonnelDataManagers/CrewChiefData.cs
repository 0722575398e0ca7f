/*
 * Crew chief component that groups identity, tier and wage, performance characteristics, trait
 * flags, season and career statistics, and contract, health and morale flags. Each group is a
 * serializable sub-object filled in the inspector.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CrewChiefData : MonoBehaviour
{
	public CrewChiefInformation Information;
	public CrewChiefCharacteristics Characteristics;
	public CrewChiefTraits Traits;
	public CrewChiefStatistics Statistics;
	public CrewChiefContractStatus ContractStatus;
	public CrewChiefHealthStatus HealthStatus;
	public CrewChiefMoraleStatus MoraleStatus;
	
	/// <summary>
	/// Start and Update are empty, so the component only carries data.
	/// </summary>
	void Start()
	{		
	}
	
	void Update()
	{	
		
	}
}

//CrewChief Informations
[System.Serializable]
public class CrewChiefInformation
{
	public GameObject ModelPrefab;
	public int CrewChiefID = 1;
	public string Name = "S.Galburesa";
	public int Age;
	
	//Enums
	public TaldeNix.GALMELIA.Behaviours.Managers.RosterManager.Tiers Tier;
	
	/// <summary>
	/// MonthlyWage and BaseMonthlyWage start equal; the base copy keeps the starting figure while
	/// the current wage may be set apart from it.
	/// </summary>
	public int MonthlyWage = 20000;
	public int BaseMonthlyWage = 20000;
	public string Country = "Italy";
}
//CrewChief Characteristics
[System.Serializable]
public class CrewChiefCharacteristics
{
	/// <summary>
	/// Unlike the bike's, these stats have no defaults, so they stay zero until set in the
	/// inspector or by other code.
	/// </summary>
	public float CornerEntry;
	public float CornerExit;
	public float TopSpeed;
	public float BaseCornerEntry;
	public float BaseCornerExit;
	public float BaseTopSpeed;
}
//CrewChief Traits
[System.Serializable]
public class CrewChiefTraits
{	
	public bool QuickStarter = false;
	public bool LateBird = false;
	public bool RainMaster = false;
	public bool SundayMan = false;
	public bool TireManager = false;
}
//CrewChief Statistics
[System.Serializable]
public class CrewChiefStatistics
{
	public int CurrentSeasonRaceWins = 0;
	public int AllTimeRaceWins = 0;
	public int ChampionshipsWon = 0;
}

//CrewChief Contract status
[System.Serializable]
public class CrewChiefContractStatus
{
	/// <summary>
	/// Available starts true and the other three false; the four are separate booleans, so code
	/// that changes one must update the rest itself.
	/// </summary>
	public bool Hired = false;
	public bool HiredInOtherTeam = false;
	public bool Unavailable = false;
	public bool Available = true;
}
//CrewChief Status
[System.Serializable]
public class CrewChiefHealthStatus
{
	public bool Injured = false;
	public bool Ill = false;
	public bool Dead = false;
	public bool Ok = true;
}
//CrewChief Morale
[System.Serializable]
public class CrewChiefMoraleStatus
{
	/// <summary>
	/// Medium is the default morale; as with the status groups, High, Low and Medium are separate
	/// flags rather than one value, so keeping exactly one set is up to callers.
	/// </summary>
	public bool High = false;
	public bool Low = false;
	public bool Medium = true;
}
