using System;
using UnityEngine;
using UnityEngine.UI;
using TaldeNix.GALMELIA.Data;

/// <summary>
/// Root of the player's saved team state. Each section serializes as a nested object under this
/// component.
/// </summary>
[Serializable]
public class PlayerTeamData : MonoBehaviour
{
	//Informations
	public PlayerTeamInformation PlayerTeamInformation;
	
	//Team 1
	public PlayerTeamTeam1 PlayerTeamTeam1;
	
	//Team 2
	public PlayerTeamTeam2 PlayerTeamTeam2;
	
	//Economics
	public PlayerTeamEconomics PlayerTeamEconomics;
	
	//Sponsors
	public PlayerTeamSponsors PlayerTeamSponsors;
	
	//Statistics
	public PlayerTeamStatistics PlayerTeamStatistics;
	
	//Progression
	public PlayerProgression PlayerProgression;
	
	//Hospitality
	public PlayerTeamHospitality PlayerTeamHospitality;
	
	//Season Progression
	public SeasonProgression SeasonProgression;
}

//PlayerTeam Informations
[Serializable]
public class PlayerTeamInformation
{
	public string PlayerTeamNameString;
	
	public Color PlayerTeamColorColor;
	
	public string PlayerTeamColorString;
	
	public string PlayerTeamCountryString;
	
	public int PlayerTeamLogoID;
}

//Avoir 2 instances nous evite de faire un switch case est augmentera la rapidité d'exécution

//PlayerTeam Team 1
[Serializable]
public class PlayerTeamTeam1
{
	/// <summary>
	/// Mirrors PlayerTeamTeam2 with 1 in place of 2. Callers choose a team with a bool, as
	/// FPBaseTask does, so both classes must gain the same fields.
	/// </summary>
	public RiderData Rider1;
	public bool Rider1Hired;
	public int Rider1ContractDuration;
	public BikeData Bike1;
	public bool Bike1Hired;
	public CrewChiefData CrewChief1;
	public bool CrewChief1Hired;
	public int CrewChief1ContractDuration;
	/// <summary>
	/// Multiplies every FPBaseTask bonus for team 1, so 0 cancels all of them.
	/// </summary>
	public int Mechanics1Level;
	public int Team1Score;

	// Status et état des parts par moto et par type de part
	public OrderPartState     Bike1CENPartStatus;
	/// <summary>
	/// There is one cooldown counter and one obsolescence counter per part type (CEN, CEX, TSP),
	/// counted in months.
	/// </summary>
	public int                                     Bike1CENCurrentMonthCooldown;
	public OrderPartState     Bike1CEXPartStatus;
	public int                                     Bike1CEXCurrentMonthCooldown;
	public OrderPartState     Bike1TSPPartStatus;
	public int										Bike1TSPCurrentMonthCooldown;

	public int										Bike1CENCurrentMonthObsolescence;
	public int										Bike1CEXCurrentMonthObsolescence;
	public int										Bike1TSPCurrentMonthObsolescence;

	/// <summary>
	/// Each part type has three slots: available, stored and equipped. Any slot may be left
	/// unassigned.
	/// </summary>
	public Data.PartData Bike1AvailableCENPart;
	public Data.PartData Bike1StoredCENPart;
	public Data.PartData Bike1EquipedCENPart;
	
	public Data.PartData Bike1AvailableCEXPart;
	public Data.PartData Bike1StoredCEXPart;
	public Data.PartData Bike1EquipedCEXPart;
	
	public Data.PartData Bike1AvailableTSPPart;
	public Data.PartData Bike1StoredTSPPart;
	public Data.PartData Bike1EquipedTSPPart;	
}

//PlayerTeam Team 2
[Serializable]
public class PlayerTeamTeam2
{
	public RiderData Rider2;
	public bool Rider2Hired;
	public int Rider2ContractDuration;
	public BikeData Bike2;
	public bool Bike2Hired;
	public CrewChiefData CrewChief2;
	public bool CrewChief2Hired;
	public int CrewChief2ContractDuration;
	/// <summary>
	/// Read by FPBaseTask when isTaskTeam1 is false.
	/// </summary>
	public int Mechanics2Level;
	public int Team2Score;

	// Status et état des parts par moto et par type de part
	public OrderPartState     Bike2CENPartStatus;
	public int                                     Bike2CENCurrentMonthCooldown;
	public OrderPartState     Bike2CEXPartStatus;
	public int                                     Bike2CEXCurrentMonthCooldown;
	public OrderPartState     Bike2TSPPartStatus;
	public int										Bike2TSPCurrentMonthCooldown;

	public int										Bike2CENCurrentMonthObsolescence;
	public int										Bike2CEXCurrentMonthObsolescence;
	public int										Bike2TSPCurrentMonthObsolescence;

	public Data.PartData Bike2AvailableCENPart;
	public Data.PartData Bike2StoredCENPart;
	public Data.PartData Bike2EquipedCENPart;
	
	public Data.PartData Bike2AvailableCEXPart;
	public Data.PartData Bike2StoredCEXPart;
	public Data.PartData Bike2EquipedCEXPart;
	
	public Data.PartData Bike2AvailableTSPPart;
	public Data.PartData Bike2StoredTSPPart;
	public Data.PartData Bike2EquipedTSPPart;
}

//PlayerTeam Economics
[Serializable]
public class PlayerTeamEconomics
{
	//Team Balance
	public int CurrentBalanceInt;
	/// <summary>
	/// The totals below are stored, not computed here, so each one must be refreshed when a part of
	/// it changes. Example: prizes 10000 with sponsors 250000 and 0 give MonthlyIncome 260000.
	/// </summary>
	public int MonthlyResultInt = 0;
	public int PremiumBalanceInt = 0;
	
	//Economics
	public int MonthlyIncome; //PrizesTotalMonthlyIncome + Sponsor1MonthlyFunding + Sponsor2MonthlyFunding
	public int SponsorsTotalMonthlyIncome; //Sponsor1MonthlyFunding + Sponsor2MonthlyFunding
	public int PrizesTotalMonthlyIncome; //SponsorsRewardInt + RaceResultsRewarsInt + PolePositionRewardInt
	
	public int MonthlyExpense; //WagesTotalMonthlyExpense + BikesMaintenanceTotalMonthlyExpense
	public int WagesTotalMonthlyExpense; //RidersTotalMonthlyWages + CrewChiefsTotalMonthlyWages
	public int BikesMaintenanceTotalMonthlyExpense; //BikesTotalMonthlyCost + MechanicsTotalMonthlyCost + OtherExpensesMonthlyCost

	//Sponsors Monthly Funding
	public int Sponsor1MonthlyFunding;
	public int Sponsor2MonthlyFunding;
	public int SponsorsTotalMonthlyFunding;

	//Riders Monthly Wage
	public int Rider1MonthlyWage;
	public int Rider2MonthlyWage;

	//CrewChiefs Monthly Wage
	public int CrewChief1MonthlyWage;
	public int CrewChief2MonthlyWage;

	//Bikes Monthly Cost
	public int Bike1MonthlyCost;
	public int Bike2MonthlyCost;

	//Mechanics Monthly Cost
	public int Team1MechanicsCost;
	public int Team2MechanicsCost;
	
	//Total Monthly Expense
	public int RidersTotalMonthlyWages; //Rider1MonthlyWage + Rider2MonthlyWage
	public int CrewChiefsTotalMonthlyWages; //CrewChief1MonthlyWage + CrewChief2MonthlyWage
	public int BikesTotalMonthlyCost; //Bike1MonthlyCost + Bike2MonthlyCost
	public int MechanicsTotalMonthlyCost; // Team1MechanicsCost + Team2MechanicsCost
	public int OtherExpensesMonthlyCost; // HospitalityMaintenanceTotalMonthlyCost + PartsOrderedCost + BikesRepairTotalCost
	public int PartsOrderedCost;
	public int HospitalityMaintenanceTotalMonthlyCost;
	public int LoanReimbursmentMonthlyCost;

	// Prizes
	public int SponsorsTotalRewardInt = 0;
	public int RaceResultsRewarsInt = 0;
	public int PolePositionRewardInt = 0;
	// Costs
	public int BikesRepairTotalReparationCost;
}

//PlayerTeam Sponsors
[Serializable]
public class PlayerTeamSponsors
{
	/// <summary>
	/// Each sponsor reference has its own Hired flag, and the two are set separately.
	/// </summary>
	public SponsorData Sponsor1;
	public bool Sponsor1Hired;
	public SponsorData Sponsor2;
	public bool Sponsor2Hired;
}

//PlayerTeam Statistics
[Serializable]
public class PlayerTeamStatistics
{
	//Championship standings
	public int CurrentChampionshipPointsInt = 0;
	public int AllTimeChampionshipPointsInt = 0;
	
	//Wins
	public int CurrentSeasonRaceWinsInt = 0;
	public int AllTimeRaceWinsInt = 0;
	
	//Podiums
	public int CurrentSeasonPodiumsInt = 0;
	public int AllTimePodiumsInt = 0;
	
	//Championships
	public int ChampionshipsWonInt = 0;
	
	//Crashes
	public int CurrentSeasonCrashesInt = 0;
	public int LastSeasonCrashesInt = 0;
	public int AllTimeCrashesInt = 0;
	
	//Lap Records
	public int CurrentSeasonLapRecordsInt = 0;
	public int AllTimeLapRecordsInt = 0;
	
	//PolePositions	
	public int CurrentSeasonPolePositionsInt = 0;
	public int AllTimePolePositionsInt = 0;
}

[Serializable]
public class PlayerProgression
{
	/// <summary>
	/// currentRound and CurrentRace both start at 1, so they count from 1.
	/// </summary>
	public int currentRound = 1;
	public int CurrentFamePointsInt = 0;
	public bool TutorialDone = false;
	public bool SecondTeamUnlocked = false;
	public bool LastGameOver = false;

	/// <summary>
	/// The month is kept as text and the year as a number.
	/// </summary>
	public string Month;
	public int Year;
	public int CurrentRace = 1;

	public int LoanReimbursementMonthRemaining;
}

[Serializable]
public class PlayerTeamHospitality
{
	// Attribut indiquant si l'amelioration a déja été débloquée
	public bool PartsImprovementBought = false;
	public bool CrewStatsImprovementBought = false;
	public bool FameImprovementBought = false;
	public bool SponsorImprovementBought = false;
	
	// Valeurs modifiables pour les bonus des améliorations
	public int monthExpectationForReceivingPart = 4; // If user only paid unlock cost : estimated month delay (inclusive) in order to get ordered part
	public int partUseTime = 3; // If user only paid unlock cost : number of month during which the ordered part can be used
	
	/// <summary>
	/// Improvement levels start at 1, not 0.
	/// </summary>
	public int PartsImprovementCurrentLevel = 1;
	public int CrewStatsImprovementCurrentLevel = 1;
	public int FameImprovementCurrentLevel = 1;
	public int SponsorImprovementCurrentLevel = 1;
}

[Serializable]
public class SeasonProgression
{
	/// <summary>
	/// Read together with WeatherForCurrentSeasonSet, which tells whether this season's wet races
	/// have been filled in.
	/// </summary>
	public int[] RaceNumberWithWetStartWeather;	
	public bool WeatherForCurrentSeasonSet = false;
	public bool WeatherForNextRaceSet = false;
	public TaldeNix.GALMELIA.Behaviours.Managers.RaceManager.WeatherState WeatherForNextRace;
	/// <summary>
	/// These AlreadyX flags stop one-time steps, such as showing results or granting a reward, from
	/// running twice.
	/// </summary>
	public bool RaceResultsAlreadyDisplayed = false;
	public bool PrizeMenuAlreadyDisplayed = false;
	public bool AIStartTiresAlreadyChosen = false;
	public bool EndOfSeasonSponsorRewardAlreadyGot = false;
	
	/// <summary>
	/// Failure counts are kept per player rider, with separate fields for rider 1 and rider 2.
	/// </summary>
	public int Rider1NumberOfEngineFailure;
	public int Rider1NumberOfPartFailure;
	public int Rider1NumberOfFlatTire;
	public int Rider2NumberOfEngineFailure;
	public int Rider2NumberOfPartFailure;
	public int Rider2NumberOfFlatTire;
	
	/// <summary>
	/// Repair cost is kept per race of the round; CurrentRaceIsRace1 tells which one is running.
	/// </summary>
	public int Race1ReparationCost;
	public int Race2ReparationCost;
	
	/// <summary>
	/// True while race 1 of the round runs and false for race 2.
	/// </summary>
	public bool CurrentRaceIsRace1 = true;
	
	public bool Rider1IsInSuperpole2;
	public bool Rider2IsInSuperpole2;
	
	/// <summary>
	/// Race 1 finishing positions of the two player riders.
	/// </summary>
	public int Rider1Race1Position;
	public int Rider2Race1Position;
}
