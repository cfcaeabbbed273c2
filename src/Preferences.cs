using UnityEngine;

/// <summary>
/// The player's saved progress, each value kept in PlayerPrefs under its own name.
/// </summary>
public class Preferences
{
	static Preferences instance;

	Preferences() {
	}

	public static Preferences Instance {
		get {
			if (instance == null) {
				instance=new Preferences();
			}
			return instance;
		}
	}

	//levels unlocked, the first one from the start..
	public int Level {
		get { return PlayerPrefs.GetInt ("Level", 1); }
		set { PlayerPrefs.SetInt ("Level", value); }
	}

	//dinosaurs: 0 not owned, 2 bought..
	public int Dinosour2 {
		get { return PlayerPrefs.GetInt ("Dinosour2"); }
		set { PlayerPrefs.SetInt ("Dinosour2", value); }
	}

	public int Dinosour3 {
		get { return PlayerPrefs.GetInt ("Dinosour3"); }
		set { PlayerPrefs.SetInt ("Dinosour3", value); }
	}
}
