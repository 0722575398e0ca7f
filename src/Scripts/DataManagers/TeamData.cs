using UnityEngine;
using System;

namespace TaldeNix.GALMELIA.Data
{
	[Serializable]
	public class TeamData : MonoBehaviour
	{
		public TeamInformation Information = new TeamInformation();
		public TeamStatistics Statistics = new TeamStatistics();
		public TeamCrew1 Crew1 = new TeamCrew1();
		public TeamCrew2 Crew2 = new TeamCrew2();

		//l'équipe du joueur (les autres sont des équipes IA)
		[NonSerialized] public bool isPlayerTeam = false;

		//le box avancé de la pit lane est pris par un rider de l'équipe
		[NonSerialized] public bool aheadPitBoxTaken = false;
	}

	//Team Informations
	[Serializable]
	public class TeamInformation
	{
		public int TeamID;
		public string name = "TeamName";
		public Color color = Color.white;
		public Sprite logo;
		public Material bikeMaterial;
		public bool HaveTwoRiderInTeam = true;
	}

	//Team Statistics
	[Serializable]
	public class TeamStatistics
	{
		public int CurrentChampionshipPointsInt = 0;
	}

	//Team Crew 1 : rider 1, sa moto et son crew chief
	[Serializable]
	public class TeamCrew1
	{
		public int Rider1ID;
		public int Bike1ID;
		public int CrewChief1ID;
		public Material rider1Material;

		[NonSerialized] public RiderData Rider1Object;
		[NonSerialized] public BikeData Bike1Object;
	}

	//Team Crew 2 : rider 2, sa moto et son crew chief
	[Serializable]
	public class TeamCrew2
	{
		public int Rider2ID;
		public int Bike2ID;
		public int CrewChief2ID;
		public Material rider2Material;

		[NonSerialized] public RiderData Rider2Object;
		[NonSerialized] public BikeData Bike2Object;
	}
}
