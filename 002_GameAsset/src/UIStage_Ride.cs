/*
 * Provides a MonoBehaviour whose Start and RideOff methods are empty.
 */
using UnityEngine;
using TalvoLio;

public class UIStage_Ride : MonoBehaviour 
{
	void Start () 
	{
	}

	public void RideOff ()
	{
	}
}
