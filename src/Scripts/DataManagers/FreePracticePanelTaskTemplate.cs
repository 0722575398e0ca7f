/*
 * Holds one free-practice setup task as a component, with a title, started and completed flags and
 * per-stat bonus values. It turns the corner entry, corner exit and top speed bonuses into values
 * scaled by a team's mechanics level, which it reads from the shared player team data.
 */
using UnityEngine;
using System;
using TaldeNix.GALMELIA.Behaviours.Managers;
using TaldeNix.GALMELIA.Behaviours.SceneManagers;


[Serializable]
public class FPBaseTask : MonoBehaviour
{
    public string TaskTitle = "Work on Base Setup";
    public bool Started = false;
    public bool Completed = false;
    public int CornerEntryBonus;
    public int CornerExitBonus;
    public int TopSpeedBonus;
    public  int FuelConsoBonus;
    public int TireUsageBonus;

	/// <summary>
	/// The flag picks the mechanics level: team 1's when true, team 2's otherwise. That level
	/// multiplies the bonus; for example, a bonus of 2 at level 3 returns 6.
	/// </summary>
	public int GetCENBonusValue(bool isTaskTeam1)
	{
		if(isTaskTeam1){
			return CornerEntryBonus * MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Mechanics1Level;
		}else{
			return CornerEntryBonus * MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Mechanics2Level;
		}

	}
	
	public int GetCEXBonusValue(bool isTaskTeam1)
	{
		if(isTaskTeam1){
			return CornerExitBonus * MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Mechanics1Level;
		}else{
			return CornerExitBonus * MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Mechanics2Level;
		}
	}
	
	public int GetTSPBonusValue(bool isTaskTeam1)
	{
		if(isTaskTeam1){
			return TopSpeedBonus * MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam1.Mechanics1Level;
		}else{
			return TopSpeedBonus * MainSceneGlobalSmanager.playerTeamData.PlayerTeamTeam2.Mechanics2Level;
		}
	}
}
