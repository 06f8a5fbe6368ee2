/*
 * Shows the saved best Junk and Overrun times for the track selected in the menu. The texts are
 * filled in on Start, and again whenever a touch ends, since a touch may have changed the
 * selection. For each medal tier it reads the PlayerPrefs keys written by SaveStatistics and
 * formats them as minutes, seconds and milliseconds. Tiers with no saved time show a placeholder
 * text.
 */
using System;
using UnityEngine;

public class ShowStatistics : MonoBehaviour
{
	/// <summary>
	/// Serializable so the six GUIText slots can be assigned in the Inspector; RefreshStatistics
	/// writes to all six and needs each one to be set.
	/// </summary>
	[System.Serializable]
	public class StatisticsOut
	{
		public GUIText JunkTimeGold;
		public GUIText JunkTimeSilver;
		public GUIText JunkTimeBronze;
		public GUIText OverrunTimeGold;
		public GUIText OverrunTimeSilver;
		public GUIText OverrunTimeBronze;
	}
	
	public StatisticsOut statisticsOut;
	private SelectMenuController selectionMenuController;
	
	void Start ()
	{
		// Relies on a GameObject named Main Camera that carries a SelectMenuController; the
		// reference is looked up once and kept.
		selectionMenuController = GameObject.Find("Main Camera").GetComponent<SelectMenuController>();
		RefreshStatistics();
	}
	
	void Update () {
		// Refreshes once for every touch that ends in this frame, so lifting two fingers together
		// refreshes twice.
		for (int i = 0; i < Input.touchCount; ++i)
		{
			Touch touch = Input.GetTouch(i);
			
			if (touch.phase == TouchPhase.Ended)
			{
				RefreshStatistics();
			}
		}
	}
	
	void RefreshStatistics ()
	{
		
		// activeLevel is used as an index into Stats, not as a track id; with track ids 1 to 15
		// stored at indexes 0 to 14, index 2 gives track 3.
		int currentTrackId = LevelProps.Stats[selectionMenuController.activeLevel].TrackIdNum;
		string scoreJunkGold = "TrackID_" + currentTrackId + "_statisticsBestJunkGold";
		string scoreJunkSilver = "TrackID_" + currentTrackId + "_statisticsBestJunkSilver";
		string scoreJunkBronze = "TrackID_" + currentTrackId + "_statisticsBestJunkBronze";
		string scoreOverrunGold = "TrackID_" + currentTrackId + "_statisticsBestOverrunGold";
		string scoreOverrunSilver = "TrackID_" + currentTrackId + "_statisticsBestOverrunSilver";
		string scoreOverrunBronze = "TrackID_" + currentTrackId + "_statisticsBestOverrunBronze";
		
		if(PlayerPrefs.HasKey(scoreJunkGold))
		{
			TimeSpan scoreGold = TimeSpan.FromSeconds(PlayerPrefs.GetFloat (scoreJunkGold));
			// Shows minutes, seconds and milliseconds of the stored seconds value. For example,
			// 75.5 gives 01:15:500. Hours are not part of the format, so a time of an hour or more
			// would show only its leftover minutes.
			statisticsOut.JunkTimeGold.text = String.Format ("{0:00}:{1:00}:{2:000}",scoreGold.Minutes, scoreGold.Seconds, scoreGold.Milliseconds);
		}
		else
		{
			// Shown for any tier with no saved time on this track, so text from a previously
			// selected track is always replaced.
			statisticsOut.JunkTimeGold.text = "not available";
		}


		if(PlayerPrefs.HasKey(scoreJunkSilver))
		{
			TimeSpan scoreSilver = TimeSpan.FromSeconds(PlayerPrefs.GetFloat (scoreJunkSilver));
			statisticsOut.JunkTimeSilver.text = String.Format ("{0:00}:{1:00}:{2:000}",scoreSilver.Minutes, scoreSilver.Seconds, scoreSilver.Milliseconds);
		}
		else
		{
			statisticsOut.JunkTimeSilver.text = "not available";
		}


		if(PlayerPrefs.HasKey(scoreJunkBronze))
		{
			TimeSpan scoreBronze = TimeSpan.FromSeconds(PlayerPrefs.GetFloat (scoreJunkBronze));
			statisticsOut.JunkTimeBronze.text = String.Format ("{0:00}:{1:00}:{2:000}",scoreBronze.Minutes, scoreBronze.Seconds, scoreBronze.Milliseconds);
		}
		else
		{
			statisticsOut.JunkTimeBronze.text = "not available";
		}



		if(PlayerPrefs.HasKey(scoreOverrunGold))
		{
			TimeSpan scoreGold = TimeSpan.FromSeconds(PlayerPrefs.GetFloat (scoreOverrunGold));
			statisticsOut.OverrunTimeGold.text = String.Format ("{0:00}:{1:00}:{2:000}",scoreGold.Minutes, scoreGold.Seconds, scoreGold.Milliseconds);
		}
		else
		{
			statisticsOut.OverrunTimeGold.text = "not available";
		}


		if(PlayerPrefs.HasKey(scoreOverrunSilver))
		{
			TimeSpan scoreSilver = TimeSpan.FromSeconds(PlayerPrefs.GetFloat (scoreOverrunSilver));
			statisticsOut.OverrunTimeSilver.text = String.Format ("{0:00}:{1:00}:{2:000}",scoreSilver.Minutes, scoreSilver.Seconds, scoreSilver.Milliseconds);
		}
		else
		{
			statisticsOut.OverrunTimeSilver.text = "not available";
		}


		if(PlayerPrefs.HasKey(scoreOverrunBronze))
		{
			TimeSpan scoreBronze = TimeSpan.FromSeconds(PlayerPrefs.GetFloat (scoreOverrunBronze));
			statisticsOut.OverrunTimeBronze.text = String.Format ("{0:00}:{1:00}:{2:000}",scoreBronze.Minutes, scoreBronze.Seconds, scoreBronze.Milliseconds);
		}
		else
		{
			statisticsOut.OverrunTimeBronze.text = "not available";
		}


	}
}
