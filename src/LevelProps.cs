/*
 * Holds game-wide settings as static data: medal thresholds for each track in Stats,
 * loading-screen hints in LoadingTips, and recorder settings in recStats. IsHD and QualityState
 * work out their value once, keep it in a nullable static field, and return that cached value
 * afterwards. setLoadString and getLoadString pass a level name between scenes through PlayerPrefs
 * under one fixed key, so whatever the previous scene stored can be read later. LevelInfo, LoadTip
 * and AnimRecoderStats are plain data holders filled by object initializers.
 */
using System;
using UnityEngine;


// -----------------------------------------------
// This class can be used to defined properties for the levels.
// Properties are used to define game states based on defined times.
// For each level there properties must be defined in the array of "Stats" and "LoadingTips".
// Note: This class provides additional settings for the menu.
// -----------------------------------------------

public static class LevelProps
{
	/// <summary>
	/// High definition level? Default mode: normal definition
	/// </summary>
	public static bool IsHD
	{
		// Works out the value on the first read only and keeps it in isHD for the rest of the run,
		// so a later change of resolution does not switch modes.
		get
		{
			//Check quality of all (both) screen dimensions in case orientation changes
			if (isHD == null)	// shorthand for if (!isHD.HasValue)
			{
				// Takes the larger side so portrait and landscape give the same answer. For 1280 x
				// 800 the larger side is 1280, below 1600, so the result is false. For 1536 x 2048
				// it is 2048, so the result is true.
				isHD = Mathf.Max (Screen.width, Screen.height) >= 1600;
			}

			return isHD.Value;
		}
	}
	
	
	/// <summary>
	/// Null means not yet worked out; IsHD fills it on its first read.
	/// </summary>
	private static bool? isHD;
	
	
	/// <summary>
	/// This is an array that contains information for all available levels.
	/// </summary>
	public static LevelInfo[] Stats =
	{
		new LevelInfo()
		{
			// Entries are ordered by TrackIdNum, so index i holds track i + 1. ShowStatistics
			// indexes this array with the menu's active level and reads TrackIdNum to build save
			// keys. Fields left out keep their defaults: this entry sets no difficulty, so it is
			// Undemanding, and every entry without trackTyp is OneWay with Rounds 0. In every
			// entry the times rise from Gold to Silver to Bronze within each mode, the cone limits
			// rise the same way, and AutorTime is below all three Gold times.
			TrackIdNum     					= 1,
			TimeBasicGold					= 5.835f,
			TimeBasicSilver					= 6.391f,
			TimeBasicBronze 				= 20f,
			TimeJunkGold					= 5.78f,
			TimeJunkSilver					= 5.967f,
			TimeJunkBronze					= 15f,
			TimeOverrunGold					= 6.898f,
			TimeOverrunSilver				= 7.168f,
			TimeOverrunBronze				= 9f,
			ConesGold						= 1,
			ConesSilver						= 3,
			ConesBronze						= 6,
			AutorTime = 5.756f
		},



		new LevelInfo()
		{
			TrackIdNum     					= 2,
			difficulty						= LevelInfo.Difficulty.Easy,			
			TimeBasicGold					= 7.279f,
			TimeBasicSilver					= 8.019f,
			TimeBasicBronze 				= 25f,
			TimeJunkGold					= 7.330f,
			TimeJunkSilver					= 7.650f,
			TimeJunkBronze					= 20f,
			TimeOverrunGold					= 8.804f,
			TimeOverrunSilver				= 9.185f,
			TimeOverrunBronze				= 11f,
			ConesGold						= 1,
			ConesSilver						= 3,
			ConesBronze						= 6,
			AutorTime = 7.152f
		},


		new LevelInfo()
		{
			TrackIdNum     					= 3,
			difficulty						= LevelInfo.Difficulty.Moderate,				
			TimeBasicGold					= 13.732f,
			TimeBasicSilver					= 14.556f ,
			TimeBasicBronze 				= 35f,
			TimeJunkGold					= 13.805f,
			TimeJunkSilver					= 14.715f,
			TimeJunkBronze					= 30f,
			TimeOverrunGold					= 14.931f,
			TimeOverrunSilver				= 15.812f,
			TimeOverrunBronze				= 18f,
			ConesGold						= 1,
			ConesSilver						= 3,
			ConesBronze						= 6,
			AutorTime = 12.954f
		},


		new LevelInfo()
		{
			TrackIdNum     					= 4,
			difficulty						= LevelInfo.Difficulty.Challenging,	
			TimeBasicGold					= 15.983f,
			TimeBasicSilver					= 16.715f,
			TimeBasicBronze 				= 40f,
			TimeJunkGold					= 16.834f,
			TimeJunkSilver					= 17.556f,
			TimeJunkBronze					= 35f,
			TimeOverrunGold					= 17.906f,
			TimeOverrunSilver				= 18.458f,
			TimeOverrunBronze				= 21f,
			ConesGold						= 1,
			ConesSilver						= 3,
			ConesBronze						= 6,
			AutorTime = 15.768f
		},
		
		new LevelInfo()
		{
			TrackIdNum     					= 5,
			trackTyp						= LevelInfo.TrackTyp.Cycle,					
			difficulty						= LevelInfo.Difficulty.Easy,
			Rounds							= 2,
			TimeBasicGold					= 61.968f,
			TimeBasicSilver					= 76.303f,
			TimeBasicBronze 				= 300f,
			TimeJunkGold					= 69.025f,
			TimeJunkSilver					= 80.620f,
			TimeJunkBronze					= 250f,
			TimeOverrunGold					= 65.793f,
			TimeOverrunSilver				= 74.303f,
			TimeOverrunBronze				= 85f,
			ConesGold						= 1,
			ConesSilver						= 5,
			ConesBronze						= 10,
			AutorTime = 60.521f
		},

		
		new LevelInfo()
		{
			TrackIdNum     					= 6,
			difficulty						= LevelInfo.Difficulty.Moderate,				
			TimeBasicGold					= 25.468f,
			TimeBasicSilver					= 26.761f,
			TimeBasicBronze 				= 50f,
			TimeJunkGold					= 27.345f,
			TimeJunkSilver					= 28.821f,
			TimeJunkBronze					= 45f,
			TimeOverrunGold					= 28.907f,
			TimeOverrunSilver				= 32.092f,
			TimeOverrunBronze				= 35f,
			ConesGold						= 1,
			ConesSilver						= 3,
			ConesBronze						= 6,
			AutorTime = 24.784f
		},

		new LevelInfo()
		{
			TrackIdNum     					= 7,
			difficulty						= LevelInfo.Difficulty.Moderate,				
			TimeBasicGold					= 23.205f,
			TimeBasicSilver					= 25.971f,
			TimeBasicBronze 				= 50f,
			TimeJunkGold					= 22.615f,
			TimeJunkSilver					= 23.995f,
			TimeJunkBronze					= 45f,
			TimeOverrunGold					= 38.952f,
			TimeOverrunSilver				= 46.435f,
			TimeOverrunBronze				= 49f,
			ConesGold						= 1,
			ConesSilver						= 3,
			ConesBronze						= 6,
			AutorTime = 21.318f
		},

		new LevelInfo()
		{
			TrackIdNum     					= 8,
			difficulty						= LevelInfo.Difficulty.Challenging,				
			TimeBasicGold					= 27.273f,
			TimeBasicSilver					= 29.801f,
			TimeBasicBronze 				= 55f,
			TimeJunkGold					= 26.791f,
			TimeJunkSilver					= 27.907f,
			TimeJunkBronze					= 50f,
			TimeOverrunGold					= 26.470f,
			TimeOverrunSilver				= 32.112f,
			TimeOverrunBronze				= 38f,
			ConesGold						= 1,
			ConesSilver						= 3,
			ConesBronze						= 6,
			AutorTime = 24.359f
		},

		new LevelInfo()
		{
			TrackIdNum     					= 9,
			difficulty						= LevelInfo.Difficulty.Hard,				
			TimeBasicGold					= 24.986f,
			TimeBasicSilver					= 27.714f,
			TimeBasicBronze 				= 50f,
			TimeJunkGold					= 25.297f,
			TimeJunkSilver					= 27.861f,
			TimeJunkBronze					= 45f,
			TimeOverrunGold					= 27.155f,
			TimeOverrunSilver				= 29.276f,
			TimeOverrunBronze				= 35f,
			ConesGold						= 1,
			ConesSilver						= 3,
			ConesBronze						= 6,
			AutorTime = 23.920f
		},

		new LevelInfo()
		{
			TrackIdNum     					= 10,				
			trackTyp						= LevelInfo.TrackTyp.Cycle,
			difficulty						= LevelInfo.Difficulty.Challenging,
			Rounds							= 3,
			TimeBasicGold					= 150.631f,
			TimeBasicSilver					= 204.950f,
			TimeBasicBronze 				= 300f,
			TimeJunkGold					= 172.303f,
			TimeJunkSilver					= 192.150f,
			TimeJunkBronze					= 250f,
			TimeOverrunGold					= 169.910f,
			TimeOverrunSilver				= 179.427f,
			TimeOverrunBronze				= 235f,
			ConesGold						= 2,
			ConesSilver						= 5,
			ConesBronze						= 9,
			AutorTime = 145.632f
		},

		new LevelInfo()
		{
			TrackIdNum     					= 11,				
			difficulty						= LevelInfo.Difficulty.Challenging,
			TimeBasicGold					= 36.214f,
			TimeBasicSilver					= 39.508f,
			TimeBasicBronze 				= 60f,
			TimeJunkGold					= 38.051f,
			TimeJunkSilver					= 39.125f,
			TimeJunkBronze					= 55f,
			TimeOverrunGold					= 36.004f,
			TimeOverrunSilver				= 40.468f,
			TimeOverrunBronze				= 45f,
			ConesGold						= 1,
			ConesSilver						= 3,
			ConesBronze						= 6,
			AutorTime = 34.298f
		},

		new LevelInfo()
		{
			TrackIdNum     					= 12,				
			difficulty						= LevelInfo.Difficulty.Hard,				
			TimeBasicGold					= 44.380f,
			TimeBasicSilver					= 51.989f,
			TimeBasicBronze 				= 80f,
			TimeJunkGold					= 45.454f,
			TimeJunkSilver					= 48.112f,
			TimeJunkBronze					= 65f,
			TimeOverrunGold					= 50.147f,
			TimeOverrunSilver				= 54.629f,
			TimeOverrunBronze				= 62f,
			ConesGold						= 1,
			ConesSilver						= 3,
			ConesBronze						= 6,
			AutorTime = 41.389f
		},

		new LevelInfo()
		{
			TrackIdNum     					= 13,				
			difficulty						= LevelInfo.Difficulty.Challenging,				
			TimeBasicGold					= 63.499f,
			TimeBasicSilver					= 71.701f,
			TimeBasicBronze 				= 120f,
			TimeJunkGold					= 72.851f,
			TimeJunkSilver					= 78.651f,
			TimeJunkBronze					= 105f,
			TimeOverrunGold					= 63.801f,
			TimeOverrunSilver				= 68.990f,
			TimeOverrunBronze				= 75f,
			ConesGold						= 1,
			ConesSilver						= 3,
			ConesBronze						= 6,
			AutorTime = 59.212f
		},
		
		new LevelInfo()
		{
			TrackIdNum     					= 14,					
			trackTyp						= LevelInfo.TrackTyp.Jump,					
			difficulty						= LevelInfo.Difficulty.Hard,
			TimeBasicGold					= 53.965f,
			TimeBasicSilver					= 59.756f,
			TimeBasicBronze 				= 100f,
			TimeJunkGold					= 52.141f,
			TimeJunkSilver					= 54.152f,
			TimeJunkBronze					= 75f,
			TimeOverrunGold					= 58.235f,
			TimeOverrunSilver				= 60.001f,
			TimeOverrunBronze				= 65f,
			ConesGold						= 1,
			ConesSilver						= 3,
			ConesBronze						= 6,
			AutorTime = 48.948f
		},
		
		new LevelInfo()
		{
			TrackIdNum     					= 15,					
			trackTyp						= LevelInfo.TrackTyp.Cycle,					
			difficulty						= LevelInfo.Difficulty.Challenging,
			Rounds							= 2,
			TimeBasicGold					= 133.470f,
			TimeBasicSilver					= 155.872f,
			TimeBasicBronze 				= 250f,
			TimeJunkGold					= 138.988f,
			TimeJunkSilver					= 151.556f,
			TimeJunkBronze					= 265f,
			TimeOverrunGold					= 139.393f,
			TimeOverrunSilver				= 148.841f,
			TimeOverrunBronze				= 200f,
			ConesGold						= 2,
			ConesSilver						= 4,
			ConesBronze						= 9,
			AutorTime = 124.090f
		}
	};
	
	
	
	// -------------------------
	// Array with Tip for Loading Screen
	// -------------------------
	
	public static LoadTip[] LoadingTips = new LoadTip[]
	{
		new LoadTip()
	{
		// LoadingTips holds 21 hints, several of them repeated word for word. The \n sequences
		// inside the strings split a hint over several lines.
		hint = "Tip: Sometimes it is helpful to let the car roll instead \n of using the brakes."
	},
	
	new LoadTip()
	{
		hint = "Tip: Beat the author record time!"
	},
	
	new LoadTip()
	{
		hint = "Tip: Beat the author record time!"
	},
	
	new LoadTip()
	{
		hint = "Tip: Beat the author record time!"
	},
	
	new LoadTip()
	{
		hint = "Tip: You can disable the music played in the menu \n and in-game separately."
	},
	
	new LoadTip()
	{
		hint = "Tip: Study dynamic obstacles!"
	},
	
	new LoadTip()
	{
		hint = "Tip: If you are targeting a three-star rating, \n you have to drive the track without hitting \n any cones and never crash into obstacles."
	},
	
	new LoadTip()
	{
		hint = "Tip: If the Basic mode is too easy for you, \n try to master the Junk mode."
	},
	
	new LoadTip()
	{
		hint = "Tip: In Overrun mode you have to smash toilets."
	},
	
	new LoadTip()
	{
		hint = "Tip: Don't worry about getting a three-star rating. \n This game really needs a lot of practice."
	},
	
	new LoadTip()
	{
		hint = "Tip: In Junk mode you can turn over \n if you overuse the brakes."
	},
	
	new LoadTip()
	{
		hint = "Tip: Tapping the steering buttons rather \n then pressing them helps in many cases."
	},
	
	new LoadTip()
	{
		hint = "Tip: Tapping the steering buttons rather \n then pressing them helps in many cases."
	},
	
	new LoadTip()
	{
		hint = "Tip: Tapping the steering buttons rather \n then pressing them helps in many cases."
	},
	
	new LoadTip()
	{
		hint = "Tip: Beware of hitting too many cones!"
	},
	
	new LoadTip()
	{
		hint = "Tip: Beware of hitting too many cones!"
	},
	
	new LoadTip()
	{
		hint = "Tip: Beware of hitting too many cones!"
	},
	
	new LoadTip()
	{
		hint = "Tip: You can disable the ghost-car in the \n options menu."
	},
	
	new LoadTip()
	{
		hint = "Tip: You can disable the ghost-car in the \n options menu."
	},
	
	new LoadTip()
	{
		hint = "Tip: You can disable the ghost-car in the \n options menu."
	},
	
	new LoadTip()
	{
		hint = "Tip: You can disable the ghost-car in the \n options menu."
	},

	};

	
	// -----------------------
	// Loading the next level after Loading-Screen, used whenever the Loading-Screen is shown (e.g. return to main menu). 
	// -----------------------
	
	public static void setLoadString(string LevelName)
	{
		// Keeps the level name in PlayerPrefs rather than a static field, so getLoadString can
		// still read it after the scene changes.
		PlayerPrefs.SetString("lls", LevelName);	
	}
	
	
	/// <summary>
	/// Returns the name most recently passed to setLoadString, read back from the same PlayerPrefs
	/// key.
	/// </summary>
	public static string getLoadString()
	{
		return PlayerPrefs.GetString("lls");
	}
	
	
	/// <summary>
	/// Reads the SettingsQuality preference only on the first get and caches it. PlayerPrefs.GetInt
	/// returns 0 for a key that was never written, so the getter reports 0 until the setter has run
	/// at least once.
	/// </summary>
	public static int QualityState
	{
		get
		{
			if (qualityState == null)
				qualityState = PlayerPrefs.GetInt ("SettingsQuality");
			
			return qualityState.Value;
		}
		// Writes PlayerPrefs first and then the cache, so the next get returns the new value
		// without reading PlayerPrefs. If this key is changed anywhere other than this setter
		// after the first read, the getter does not see the change.
		set
		{
			PlayerPrefs.SetInt("SettingsQuality", value);
			qualityState = value;
		}
	}
	
	/// <summary>
	/// Stays null until the first get or set.
	/// </summary>
	private static int? qualityState = null;
	
	
	/// <summary>
	/// Recorder settings shared by the whole game. With keyNthFrame set to 3, a recorder running at
	/// 60 frames per second would store 20 keys each second.
	/// </summary>
	public static AnimRecoderStats recStats = new AnimRecoderStats()
	{
		EnableRecording = true,				// shall the recorder be created, used for creating a track animation
		keyNthFrame 	= 3					// record a key every nth frame
	};
	
}

// --------------------
// Additional structures
// --------------------

public class AnimRecoderStats
{
	/// <summary>
	/// Recording is off unless an initializer turns it on, as recStats does.
	/// </summary>
	public bool EnableRecording = false;
	/// <summary>
	/// Has no initializer here, so it is 0 unless set; recStats sets it to 3.
	/// </summary>
	public int keyNthFrame;	
}


/// <summary>
/// Describes one entry of LevelProps.Stats. It is filled by object initializers, and any field left
/// out keeps its type's default.
/// </summary>
public class LevelInfo
{
	public int TrackIdNum; //Track id number
	public TrackTyp trackTyp; //Track type
	public Difficulty difficulty; //Track difficulty
	/// <summary>
	/// Set only on the Cycle entries in Stats, to 2 or 3; all other entries leave it at 0.
	/// </summary>
	public int Rounds; //For cycle tracks, number of rounds to do to finish the track
	public float TimeBasicGold; //TimeBasicGold threshold for basic mode
	public float TimeBasicSilver; //TimeBasicSilver threshold for basic mode
	public float TimeBasicBronze; //TimeBasicBronze threshold for basic mode
	public float TimeJunkGold; //TimeJunkGold threshold for junk mode
	public float TimeJunkSilver; //TimeJunkSilver threshold for junk mode
	public float TimeJunkBronze; //TimeJunkBronze threshold for junk mode
	public float TimeOverrunGold; //TimeOverrunGold threshold for overrun mode
	public float TimeOverrunSilver; //TimeOverrunSilver threshold for overrun mode
	public float TimeOverrunBronze; //TimeOverrunBronze threshold for overrun mode
	/// <summary>
	/// The Gold, Silver and Bronze cone limits grow in that order, for example 1, 3 and 6 on most
	/// tracks.
	/// </summary>
	public int ConesGold; //Maximum number of cones for three stars
	public int ConesSilver; //Maximum number of cones for two stars
	public int ConesBronze; //Maximum number of cones for one star
	public float AutorTime; //The time set by the author to beat
		
	/// <summary>
	/// Each value's number equals its star count, from Undemanding at 0 to Impossible at 6, so
	/// casting to int gives the stars. Undemanding is also the default for entries that set no
	/// difficulty.
	/// </summary>
	public enum Difficulty
	{
		Undemanding, //0 stars
		Easy,		 //1 star
		Moderate,	 //2 stars
		Challenging, //3 stars
		Hard,		 //4 stars
		VeryHard,	 //5 stars
		Impossible,  //6 stars
	}
	
	/// <summary>
	/// OneWay is the default value, so every Stats entry without trackTyp is OneWay. Stats uses
	/// Cycle for the entries that also set Rounds, and Jump for track 14.
	/// </summary>
	public enum TrackTyp
	{
		OneWay,
		Cycle,
		Jump,
		Labyrinth
	}
}


/// <summary>
/// Holds one element of LevelProps.LoadingTips.
/// </summary>
public class LoadTip
{
	public string hint; 		// loading tip
}
