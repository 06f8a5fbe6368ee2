/*
 * Records the player's best finishing time for each track, mode and medal tier in PlayerPrefs once
 * a run is over. Update polls the LevelController on the same object until its saveStatistic flag
 * is set. SavingStats then writes a time under keys built from the track id, mode and medal, and
 * afterwards removes this component. ShowStatistics reads the same keys to display the results.
 */
using UnityEngine;

public class SaveStatistics : MonoBehaviour
{
	private LevelController levelController;
	private bool isSaved;
	
	void Start ()
	{
		// Requires a LevelController on the same GameObject; Update dereferences it every frame.
		levelController = GetComponent<LevelController>();
	}
	
	void Update ()
	{
		// isSaved blocks a second save in case Update runs again before the Destroy call has taken
		// effect.
		if (levelController.saveStatistic && !isSaved)
		{
			Debug.Log("Saving stats...");
			SavingStats();
		}

	}
	
	void SavingStats ()
	{
		// The keys follow the pattern TrackID_<id>_statisticsBest<Mode><Medal>, for example
		// TrackID_3_statisticsBestJunkGold, and must match the keys ShowStatistics reads.
		string scoreJunkGold = "TrackID_" + levelController.TrackID + "_statisticsBestJunkGold";
		string scoreJunkSilver = "TrackID_" + levelController.TrackID + "_statisticsBestJunkSilver";
		string scoreJunkBronze = "TrackID_" + levelController.TrackID + "_statisticsBestJunkBronze";
		string scoreOverrunGold = "TrackID_" + levelController.TrackID + "_statisticsBestOverrunGold";
		string scoreOverrunSilver = "TrackID_" + levelController.TrackID + "_statisticsBestOverrunSilver";
		string scoreOverrunBronze = "TrackID_" + levelController.TrackID + "_statisticsBestOverrunBronze";
		
		// A gradeValue of 3, 2 or 1 picks the Gold, Silver or Bronze key. Any other grade, or a
		// run in neither Junk nor Inverse mode, stores nothing.
		if (levelController.StartAsJunkmode && levelController.gradeValue == 3)
		{
			if(!PlayerPrefs.HasKey(scoreJunkGold))
			{
				PlayerPrefs.SetFloat (scoreJunkGold, levelController.successTime);
			}
			else
			{
				// A smaller time counts as better. With 30.5 stored, a new 29.8 replaces it, while
				// a new 31.0 leaves it unchanged.
				if (PlayerPrefs.GetFloat(scoreJunkGold) > levelController.successTime)
				{
					PlayerPrefs.SetFloat(scoreJunkGold, levelController.successTime);
				}
			}
		}
		else if (levelController.StartAsJunkmode && levelController.gradeValue == 2)
		{	
			if(!PlayerPrefs.HasKey(scoreJunkSilver))
			{
				PlayerPrefs.SetFloat (scoreJunkSilver, levelController.successTime);
			}
			else
			{
				if (PlayerPrefs.GetFloat(scoreJunkSilver) > levelController.successTime)
				{
					PlayerPrefs.SetFloat(scoreJunkSilver, levelController.successTime);
				}
			}
		}
		else if (levelController.StartAsJunkmode && levelController.gradeValue == 1)
		{	
			if(!PlayerPrefs.HasKey(scoreJunkBronze))
			{
				PlayerPrefs.SetFloat (scoreJunkBronze, levelController.successTime);
			}
			else
			{
				if (PlayerPrefs.GetFloat(scoreJunkBronze) > levelController.successTime)
				{
					PlayerPrefs.SetFloat(scoreJunkBronze, levelController.successTime);
				}
			}
		}

		
		
		// This is a separate chain rather than an else branch, so a run with both mode flags set
		// writes both a Junk time and an Overrun time.
		if (levelController.StartAsInversemode && levelController.gradeValue == 3)
		{
			if(!PlayerPrefs.HasKey(scoreOverrunGold))
			{
				PlayerPrefs.SetFloat (scoreOverrunGold, levelController.successTime);
			}
			else
			{
				if (PlayerPrefs.GetFloat(scoreOverrunGold) > levelController.successTime)
				{
					PlayerPrefs.SetFloat(scoreOverrunGold, levelController.successTime);
				}
			}
		}
		else if (levelController.StartAsInversemode && levelController.gradeValue == 2)
		{	
			if(!PlayerPrefs.HasKey(scoreOverrunSilver))
			{
				PlayerPrefs.SetFloat (scoreOverrunSilver, levelController.successTime);
			}
			else
			{
				if (PlayerPrefs.GetFloat(scoreOverrunSilver) > levelController.successTime)
				{
					PlayerPrefs.SetFloat(scoreOverrunSilver, levelController.successTime);
				}
			}
		}
		else if (levelController.StartAsInversemode && levelController.gradeValue == 1)
		{	
			if(!PlayerPrefs.HasKey(scoreOverrunBronze))
			{
				PlayerPrefs.SetFloat (scoreOverrunBronze, levelController.successTime);
			}
			else
			{
				if (PlayerPrefs.GetFloat(scoreOverrunBronze) > levelController.successTime)
				{
					PlayerPrefs.SetFloat(scoreOverrunBronze, levelController.successTime);
				}
			}
		}

		isSaved = true;
		// Removes only this component, not the GameObject, so the component stops updating once
		// the save has run.
		Destroy (this);
	}
}
