/*
 * Track component holding the round number, images, event and track details, lap count, abrasivity
 * and a spline game object, all set in the inspector.
 */
using UnityEngine;
using System;

[Serializable]
public class TrackData : MonoBehaviour
{
	//Round number
	public int RoundNumber;
	
	//Images
	public Sprite Flag;
	public Sprite TrackPreview;
	public Sprite TrackSplash;
	
	//Track Informations
	public string EventName = "EventName";
	public string TrackName = "TrackName";
	public string Country = "Country";
	public int Lenght;
	public int NumberOfLaps;
	public int LongestStraight;
	public string Month = "Month";
	public string Hint = "Top Speed is key";
	public float Abrasivity;
	public GameObject WaySpline;
}
