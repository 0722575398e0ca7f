/*
 * Bike component that groups its identity, performance characteristics, championship points, trait
 * flags and health flags into serializable sub-objects edited in the inspector.
 */
using UnityEngine;
using System;

[System.Serializable]
public class BikeData : MonoBehaviour
{
	public BikeInformation Information = new BikeInformation();
	public BikeCharacteristics Characteristics;
	public BikeStatistics Statistics = new BikeStatistics();
	public BikeTraits Traits;
	public BikeHealthStatus HealthStatus;
	/// <summary>
	/// Hidden from the inspector, this per-bike flag records whether points were already given and
	/// is read and set by other code.
	/// </summary>
	[HideInInspector]public bool hasAlreadyWonPoints;
	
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

//Bike Informations
[System.Serializable]
public class BikeInformation
{
	public GameObject ModelPrefab;
	public int BikeID = 1;
	public string Manufacturer = "Yamaho";
	public string Name = "Yamaho N1";
	public int Year = 2017;
	public int MonthlyCost = 150000;
	public string Country = "Japan";
}
//Bike Characteristics
[System.Serializable]
public class BikeCharacteristics
{
	public float CornerEntry = 0.875f;
	public float CornerExit = 0.825f;
	public float TopSpeed = 0.85f;
	/// <summary>
	/// The Base values share the defaults of the current values above, so a new bike starts with
	/// its stats equal to its base stats.
	/// </summary>
	public float BaseCornerEntry = 0.875f;
	public float BaseCornerExit = 0.825f;
	public float BaseTopSpeed = 0.85f;
}
//Bike Statistics
[System.Serializable]
public class BikeStatistics
{
	public int CurrentChampionshipPointsInt = 0;
}
//Bike Traits
[System.Serializable]
public class BikeTraits
{
	public bool QuickStarter = false;
	public bool LateBird = false;
	public bool RainMaster = false;
	public bool SundayMan = false;
	public bool TireManager = false;
}

//Bike Status
[System.Serializable]
public class BikeHealthStatus
{
	/// <summary>
	/// Ok starts true and the other two false; these are independent booleans, so code that sets
	/// one must clear the others itself.
	/// </summary>
	public bool Damaged = false;
	public bool Destroyed = false;
	public bool Ok = true;
}
