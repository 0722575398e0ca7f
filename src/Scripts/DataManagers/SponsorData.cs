/*
 * Sponsor component grouping identity, monthly funding and tier, contract flags, and satisfaction
 * with its race and championship objectives and rewards. Start and Update are empty, so it only
 * holds data.
 */
using UnityEngine;
using System;

[Serializable]
public class SponsorData : MonoBehaviour
{
	public SponsorInformation Information;
	public SponsorContractStatus ContractStatus;
	public SponsorSatisfactionStatus SatisfactionStatus;
	
	void Start()
	{		
		
	}
	
	void Update()
	{	
		
	}
}

//Sponsor Informations
[Serializable]
public class SponsorInformation
{
	public int SponsorID = 1;
	public string Name = "La Redoute";
	public int MonthlyFunding = 250000;
	
	//Enums
	public TaldeNix.GALMELIA.Behaviours.Managers.RosterManager.Tiers Tier;
}

//Sponsor Contract status
[Serializable]
public class SponsorContractStatus
{
	public bool Hired = false;
	public bool HiredInOtherTeam = false;
	public bool Unavailable = false;
	public bool Available = true;
}

//Sponsor Satisfaction status
[Serializable]
public class SponsorSatisfactionStatus
{
	public bool High = false;
	public bool Low = false;
	public bool Medium = true;
	/// <summary>
	/// Both objectives default to position 1, with a championship reward of 500000 and a race
	/// reward of 10000.
	/// </summary>
	public int ChampionshipPositionObjective = 1;
	public int ChampionshipPositionReward = 500000;
	public int RacePositionObjective = 1;
	public int RacePositionReward = 10000;
}
