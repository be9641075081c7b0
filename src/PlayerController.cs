/*
 * Runs one play session of a level from values saved in PlayerPrefs. Awake reads the level, the
 * difficulty mode and the free-mode flag, places this object at a start point, switches on that
 * level's objects and sets the countdown length. CameraCoRutine then plays an intro, either a
 * level camera for 15 seconds with a skip panel or an instruction panel for 4 seconds, and
 * afterwards starts the TimeLeft countdown; OnCliCkSkip cuts the intro short and starts the same
 * countdown. OnTriggerEnter reacts to tagged colliders this object touches: it counts coins, shows
 * short pop-up images, fails the run or starts Complete. Failure and completion both show a panel
 * and nearly freeze the game through Time.timeScale, which Start resets when this component starts
 * again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Relies on child objects found by name at run time. MainCanvas needs a child PlayUi that holds
/// Time, CoinCounter and CoinCounter1. Each Levels entry in use needs a child Camera, and Player
/// needs children Rain and VolumeSteam. FindChild returns null when a name is missing, so the
/// SetActive call that follows then throws a NullReferenceException.
/// </summary>
public class PlayerController : MonoBehaviour {
	/// <summary>
	/// Start points are chosen by index, not one per level. Levels 1-5 use 0-4, levels 6 and 11 use
	/// 2, levels 7 and 15 use 5, levels 8-10 use 6-8, levels 12 and 13 use 9, level 14 uses 4 and
	/// free mode uses 10, so the array needs at least 11 entries.
	/// </summary>
	public GameObject[] LevelStartPosition;
	/// <summary>
	/// Level n activates Levels[n-1] for n from 1 to 14. Level 15 reuses Levels[6], the same object
	/// as level 7, in Awake, in the intro camera and in the skip handler.
	/// </summary>
	public GameObject[] Levels;
	/// <summary>
	/// Pop-up images are picked by trigger tag: MakeWheeling shows entry 0, Way 1, GoodJob 2,
	/// awsome 5, BeCareful 6 and Jump 7, so the array needs at least 8 entries.
	/// </summary>
	public GameObject[] PopImages;
	/// <summary>
	/// Free mode switches on the first four entries, so the array must hold at least four.
	/// </summary>
	public GameObject[] CityCoins;
	int i = 0;
	int PickdPoints;
	int TotalCheckPoints = 0;
	Transform CPs;
	public GameObject LevelCompletePanel;
	public GameObject MainCanvas;
	public GameObject SkipPanel;
	public GameObject InstructionPanel;
	public GameObject LevelFailedPanel;
	public GameObject Player;
	public GameObject FreeInstructionPanel;

	/// <summary>
	/// Seconds left on the countdown. Awake sets it from the level and Mode, and TimeLeft lowers it
	/// by one per tick; it stays 0 when no level branch or Mode branch matches.
	/// </summary>
	float time;
	public Text TimeText;


	/// <summary>
	/// Number of objects tagged coin collected in this run, shown in CoinText; it only grows by 1,
	/// so it prints as a whole number.
	/// </summary>
	float CoinCounter = 0;
	public Text CoinText;
	/// <summary>
	/// Number of LevelCoin objects collected, shown in CoinTextLevel; once it goes above 36 the
	/// failed panel is shown.
	/// </summary>
	float CoinCounterLevel = 0;
	public Text CoinTextLevel;

	AudioSource source;
	public AudioClip CoinClip;

	/// <summary>
	/// Time.timeScale and AudioListener.volume are global and keep the near-zero or muted values
	/// that the failure and completion paths leave behind, even across scene loads, so they are put
	/// back to normal here before play.
	/// </summary>
	void Start () {
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
	}

	/// <summary>
	/// Skip button handler that ends the intro early. StopCoroutine by name works because Awake
	/// starts CameraCoRutine by name. Stopping it first also keeps it from starting a second
	/// TimeLeft when its 15-second wait would have ended.
	/// </summary>
	public void OnCliCkSkip(){
		StopCoroutine ("CameraCoRutine");
		MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (true);
		// Turns off the intro camera of the current level's object and starts the countdown.
		// Levels 12 and 13 have no branch, because their intro shows the instruction panel instead
		// of SkipPanel. For them, or for any other level value, only PlayUi and SkipPanel change
		// and no countdown starts.
		if (PlayerPrefs.GetInt ("Level") == 1) {
			Levels [0].transform.FindChild ("Camera").gameObject.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 2) {
			Levels [1].transform.FindChild ("Camera").gameObject.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 3) {
			Levels [2].transform.FindChild ("Camera").gameObject.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 4) {
			Levels [3].transform.FindChild ("Camera").gameObject.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 5) {
			Levels [4].transform.FindChild ("Camera").gameObject.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 6) {
			Levels [5].transform.FindChild ("Camera").gameObject.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 7) {
			Levels [6].transform.FindChild ("Camera").gameObject.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 8) {
			Levels [7].transform.FindChild ("Camera").gameObject.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 9) {
			Levels [8].transform.FindChild ("Camera").gameObject.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 10) {
			Levels [9].transform.FindChild ("Camera").gameObject.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 11) {
			Levels [10].transform.FindChild ("Camera").gameObject.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 14) {
			Levels [13].transform.FindChild ("Camera").gameObject.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 15) {
			// Level 15 shares Levels[6] with level 7, which matches the camera that CameraCoRutine
			// turned on for it.
			Levels [6].transform.FindChild ("Camera").gameObject.SetActive (false);
			StartCoroutine ("TimeLeft");
		}
		// Hidden for every level value, including values no branch matched.
		SkipPanel.SetActive (false);

	}




	/// <summary>
	/// Free-mode notice: shows FreeInstructionPanel and hides PlayUi for 3 seconds of scaled time,
	/// then swaps them back. When a Level from 1 to 15 is also set, this overlaps CameraCoRutine,
	/// which also toggles PlayUi, so whichever coroutine acts last decides whether PlayUi stays
	/// visible.
	/// </summary>
	IEnumerator freeModeCo(){
		FreeInstructionPanel.SetActive (true);
		MainCanvas.transform.Find ("PlayUi").gameObject.SetActive (false);

		yield return new WaitForSeconds (3);
		MainCanvas.transform.Find ("PlayUi").gameObject.SetActive (true);
		FreeInstructionPanel.SetActive (false);
	}
	/// <summary>
	/// Runs before Start and sets up the session from PlayerPrefs. The free-mode block runs first
	/// and the level blocks after it. So when Level is also between 1 and 15, that level's start
	/// point replaces the free-mode position, and its intro and countdown run as well.
	/// </summary>
	void Awake(){
		// Seeds progress on a first run of level 1. PlayerPrefs.GetInt returns 0 for a missing
		// key, which is the case caught here; with MissionCheck at 1, finishing level 1 raises it
		// to 2 in OnTriggerEnter.
		if (PlayerPrefs.GetInt ("Level") == 1 && PlayerPrefs.GetInt("MissionCheck") == 0) {
			PlayerPrefs.SetInt ("MissionCheck", 1);
		}

		// Free mode starts at LevelStartPosition[10], hides the timer text, shows the coin counter
		// and switches on the first four CityCoins objects.
		if (PlayerPrefs.GetInt ("FreeMode") == 1) {
			StartCoroutine ("freeModeCo");
			transform.position = LevelStartPosition [10].transform.position;
			transform.rotation = LevelStartPosition [10].transform.rotation;
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("Time").gameObject.SetActive (false);
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("CoinCounter").gameObject.SetActive (true);
			CityCoins [0].SetActive (true);
			CityCoins [1].SetActive (true);
			CityCoins [2].SetActive (true);
			CityCoins [3].SetActive (true);
		}



		// Each level block starts the intro coroutine, moves this object to its start point,
		// activates its level object and picks the countdown length from Mode. The blocks are
		// separate ifs, but Level holds a single value, so at most one of them runs.
		if (PlayerPrefs.GetInt ("Level") == 1) {
			StartCoroutine ("CameraCoRutine");
			transform.position = LevelStartPosition [0].transform.position;
			transform.rotation = LevelStartPosition [0].transform.rotation;
			Levels [0].SetActive (true);
			// Mode picks the time limit; for level 1, Mode 0 gives 120 seconds, 1 gives 60 and 2
			// gives 35. A Mode outside 0 to 2 leaves time at 0, so the first TimeLeft tick takes
			// it to -1 and shows the failed panel.
			if (PlayerPrefs.GetInt ("Mode") == 0) {
				time = 120f;
			} else if (PlayerPrefs.GetInt ("Mode") == 1) {
				time = 60f;
			} else if (PlayerPrefs.GetInt ("Mode") == 2) {
				time = 35f;
			}
		}

		if (PlayerPrefs.GetInt ("Level") == 2) {
			StartCoroutine ("CameraCoRutine");
			transform.position = LevelStartPosition [1].transform.position;
			transform.rotation = LevelStartPosition [1].transform.rotation;
			Levels [1].SetActive (true);
			if (PlayerPrefs.GetInt ("Mode") == 0) {
				time = 120f;
			} else if (PlayerPrefs.GetInt ("Mode") == 1) {
				time = 60f;
			} else if (PlayerPrefs.GetInt ("Mode") == 2) {
				time = 35f;
			}
		}

		// Level 3's Mode 1 limit is 40 seconds, below the 60 that levels 1 and 2 give for the same
		// Mode.
		if (PlayerPrefs.GetInt ("Level") == 3) {
			StartCoroutine ("CameraCoRutine");
			transform.position = LevelStartPosition [2].transform.position;
			transform.rotation = LevelStartPosition [2].transform.rotation;
			Levels [2].SetActive (true);
			if (PlayerPrefs.GetInt ("Mode") == 0) {
				time = 120f;
			} else if (PlayerPrefs.GetInt ("Mode") == 1) {
				time = 40f;
			} else if (PlayerPrefs.GetInt ("Mode") == 2) {
				time = 35f;
			}
		}
		if (PlayerPrefs.GetInt ("Level") == 4) {
			StartCoroutine ("CameraCoRutine");
			transform.position = LevelStartPosition [3].transform.position;
			transform.rotation = LevelStartPosition [3].transform.rotation;
			Levels [3].SetActive (true);
			if (PlayerPrefs.GetInt ("Mode") == 0) {
				time = 120f;
			} else if (PlayerPrefs.GetInt ("Mode") == 1) {
				time = 60f;
			} else if (PlayerPrefs.GetInt ("Mode") == 2) {
				time = 40f;
			}
		}
		if (PlayerPrefs.GetInt ("Level") == 5) {
			StartCoroutine ("CameraCoRutine");
			transform.position = LevelStartPosition [4].transform.position;
			transform.rotation = LevelStartPosition [4].transform.rotation;
			Levels [4].SetActive (true);
			if (PlayerPrefs.GetInt ("Mode") == 0) {
				time = 120f;
			} else if (PlayerPrefs.GetInt ("Mode") == 1) {
				time = 60f;
			} else if (PlayerPrefs.GetInt ("Mode") == 2) {
				time = 50f;
			}
		}
		if (PlayerPrefs.GetInt ("Level") == 6) {
			StartCoroutine ("CameraCoRutine");
			// Level 6 starts from LevelStartPosition[2], the same point as level 3, while
			// activating its own Levels[5].
			transform.position = LevelStartPosition [2].transform.position;
			transform.rotation = LevelStartPosition [2].transform.rotation;
			Levels [5].SetActive (true);
			if (PlayerPrefs.GetInt ("Mode") == 0) {
				time = 130f;
			} else if (PlayerPrefs.GetInt ("Mode") == 1) {
				time = 60f;
			} else if (PlayerPrefs.GetInt ("Mode") == 2) {
				time = 50f;
			}
		}

		if (PlayerPrefs.GetInt ("Level") == 7) {
			StartCoroutine ("CameraCoRutine");
			transform.position = LevelStartPosition [5].transform.position;
			transform.rotation = LevelStartPosition [5].transform.rotation;
			Levels [6].SetActive (true);
			if (PlayerPrefs.GetInt ("Mode") == 0) {
				time = 140f;
			} else if (PlayerPrefs.GetInt ("Mode") == 1) {
				time = 90f;
			} else if (PlayerPrefs.GetInt ("Mode") == 2) {
				time = 50f;
			}
		}

		if (PlayerPrefs.GetInt ("Level") == 8) {
			StartCoroutine ("CameraCoRutine");
			transform.position = LevelStartPosition [6].transform.position;
			transform.rotation = LevelStartPosition [6].transform.rotation;
			Levels [7].SetActive (true);
			if (PlayerPrefs.GetInt ("Mode") == 0) {
				time = 120f;
			} else if (PlayerPrefs.GetInt ("Mode") == 1) {
				time = 80f;
			} else if (PlayerPrefs.GetInt ("Mode") == 2) {
				time = 50f;
			}
		}
		if (PlayerPrefs.GetInt ("Level") == 9) {
			StartCoroutine ("CameraCoRutine");
			transform.position = LevelStartPosition [7].transform.position;
			transform.rotation = LevelStartPosition [7].transform.rotation;
			Levels [8].SetActive (true);
			if (PlayerPrefs.GetInt ("Mode") == 0) {
				time = 140f;
			} else if (PlayerPrefs.GetInt ("Mode") == 1) {
				time = 90f;
			} else if (PlayerPrefs.GetInt ("Mode") == 2) {
				time = 50f;
			}
		}
		if (PlayerPrefs.GetInt ("Level") == 10) {
			StartCoroutine ("CameraCoRutine");
			transform.position = LevelStartPosition [8].transform.position;
			transform.rotation = LevelStartPosition [8].transform.rotation;
			Levels [9].SetActive (true);
			if (PlayerPrefs.GetInt ("Mode") == 0) {
				time = 140f;
			} else if (PlayerPrefs.GetInt ("Mode") == 1) {
				time = 90f;
			} else if (PlayerPrefs.GetInt ("Mode") == 2) {
				time = 50f;
			}
		}
		if (PlayerPrefs.GetInt ("Level") == 11) {
			StartCoroutine ("CameraCoRutine");
			transform.position = LevelStartPosition [2].transform.position;
			transform.rotation = LevelStartPosition [2].transform.rotation;
			Levels [10].SetActive (true);
			// Levels 11 and 12 also switch on the Rain child of Player.
			Player.transform.FindChild ("Rain").gameObject.SetActive (true);
			if (PlayerPrefs.GetInt ("Mode") == 0) {
				time = 130f;
			} else if (PlayerPrefs.GetInt ("Mode") == 1) {
				time = 90f;
			} else if (PlayerPrefs.GetInt ("Mode") == 2) {
				time = 40f;
			}
		}
		// Levels 12 and 13 share start point 9 and have the same limits of 180, 120 or 70 seconds
		// by Mode.
		if (PlayerPrefs.GetInt ("Level") == 12) {
			StartCoroutine ("CameraCoRutine");
			transform.position = LevelStartPosition [9].transform.position;
			transform.rotation = LevelStartPosition [9].transform.rotation;
			Levels [11].SetActive (true);
			Player.transform.FindChild ("Rain").gameObject.SetActive (true);
			if (PlayerPrefs.GetInt ("Mode") == 0) {
				time = 180f;
			} else if (PlayerPrefs.GetInt ("Mode") == 1) {
				time = 120f;
			} else if (PlayerPrefs.GetInt ("Mode") == 2) {
				time = 70f;
			}
		}
		if (PlayerPrefs.GetInt ("Level") == 13) {
			StartCoroutine ("CameraCoRutine");
			transform.position = LevelStartPosition [9].transform.position;
			transform.rotation = LevelStartPosition [9].transform.rotation;
			Levels [12].SetActive (true);
			// Levels 13 and 15 switch on the VolumeSteam child of Player instead of Rain.
			Player.transform.FindChild ("VolumeSteam").gameObject.SetActive (true);
			if (PlayerPrefs.GetInt ("Mode") == 0) {
				time = 180f;
			} else if (PlayerPrefs.GetInt ("Mode") == 1) {
				time = 120f;
			} else if (PlayerPrefs.GetInt ("Mode") == 2) {
				time = 70f;
			}
		}

		if (PlayerPrefs.GetInt ("Level") == 14) {
			StartCoroutine ("CameraCoRutine");
			transform.position = LevelStartPosition [4].transform.position;
			transform.rotation = LevelStartPosition [4].transform.rotation;
			Levels [13].SetActive (true);
			if (PlayerPrefs.GetInt ("Mode") == 0) {
				time = 180f;
			} else if (PlayerPrefs.GetInt ("Mode") == 1) {
				time = 90f;
			} else if (PlayerPrefs.GetInt ("Mode") == 2) {
				time = 60f;
			}
		}
		// Level 15 starts its intro like the other levels. It is placed with level 7's start point
		// and uses Levels[6].
		if (PlayerPrefs.GetInt ("Level") == 15) {
			StartCoroutine ("CameraCoRutine");
			transform.position = LevelStartPosition [5].transform.position;
			transform.rotation = LevelStartPosition [5].transform.rotation;
			Levels [6].SetActive (true);
			Player.transform.FindChild ("VolumeSteam").gameObject.SetActive (true);
			if (PlayerPrefs.GetInt ("Mode") == 0) {
				time = 180f;
			} else if (PlayerPrefs.GetInt ("Mode") == 1) {
				time = 90f;
			} else if (PlayerPrefs.GetInt ("Mode") == 2) {
				time = 60f;
			}
		}
		
	}



	/// <summary>
	/// Countdown, started by CameraCoRutine or OnCliCkSkip once the intro ends. WaitForSeconds
	/// counts scaled time, so after timeScale is set to 0.0001 one tick would take 10000 real
	/// seconds.
	/// </summary>
	IEnumerator TimeLeft(){
		while (true) {
			yield return new WaitForSeconds (1f);
			time -= 1;
			// Formats the remaining seconds as mm:ss. For example, with time at 94, minutes is
			// Floor(94/60) = 1, shown as 01, and seconds is Floor(94 % 60) = 34, giving 01:34.
			string minutes = Mathf.Floor (time / 60).ToString ("00");
			string seconds = Mathf.Floor (time % 60).ToString ("00");
			TimeText.text = minutes + ":" + seconds;
			// At zero the run fails. A timeScale of 0.0001 means one real second advances game
			// time by 0.0001 seconds, which stalls physics and scaled waits while the failed panel
			// shows. Unlike the Floor and paani failures, this path sets the volume to 1 instead
			// of 0.
			if (time <= 0) {
				Time.timeScale = 0.0001f;
				LevelFailedPanel.SetActive (true);
				AudioListener.volume = 1f;
				// Stopping by name ends this coroutine, so the loop does not resume after its next
				// yield.
				StopCoroutine ("TimeLeft");
			}
		}


	}
	/// <summary>
	/// Handles triggers this object enters. The coin and LevelCoin checks are independent ifs,
	/// while the remaining tags form one else-if chain. A GameObject carries a single tag, so at
	/// most one branch matches for each collider.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if (other.gameObject.CompareTag ("coin")) {
			// Collecting a coin enables its AudioSource, hides its mesh and turns off its
			// BoxCollider, so the same coin cannot fire this trigger again and be counted twice.
			// The coin needs all three components, or GetComponent returns null and the line
			// throws.
			other.GetComponent<AudioSource> ().enabled = true;
			other.GetComponent<MeshRenderer> ().enabled = false;
			other.GetComponent<BoxCollider> ().enabled = false;
			CoinCounter += 1;
			CoinText.text = CoinCounter.ToString ();
		}
		if (other.gameObject.CompareTag ("LevelCoin")) {
			other.GetComponent<AudioSource> ().enabled = true;
			other.GetComponent<MeshRenderer> ().enabled = false;
			other.GetComponent<BoxCollider> ().enabled = false;
			CoinCounterLevel += 1;
			CoinTextLevel.text = CoinCounterLevel.ToString ();

			// The test is strictly greater than, so collecting the 37th LevelCoin shows the failed
			// panel and slows time to 0.001, while the 36th does not. Audio volume is left
			// unchanged.
			if (CoinCounterLevel > 36f) {
				Time.timeScale = 0.001f;
				LevelFailedPanel.SetActive (true);
			}
		}
		// Removes the Finish object so it cannot trigger again, then updates progress and starts
		// the completion sequence.
		if (other.gameObject.CompareTag ("Finish")) {
			Destroy (other.gameObject);
			// Progress moves only when playing the newest unlocked level. With MissionCheck 3 and
			// Level 3 it becomes 4, while replaying level 2 with MissionCheck 4 leaves it at 4.
			if (PlayerPrefs.GetInt ("MissionCheck") == PlayerPrefs.GetInt ("Level")) {
				PlayerPrefs.SetInt ("MissionCheck", PlayerPrefs.GetInt ("Level") + 1);
			}
			StartCoroutine ("Complete");
		} else if (other.gameObject.CompareTag ("Floor")) {
			Time.timeScale = 0.001f;
			LevelFailedPanel.SetActive (true);
			AudioListener.volume = 0f;
		}else if (other.gameObject.CompareTag ("paani")) {
			Time.timeScale = 0.001f;
			LevelFailedPanel.SetActive (true);
			AudioListener.volume = 0f;
		} else if (other.gameObject.CompareTag ("MakeWheeling")) {
			StartCoroutine ("Wheeling");
		} else if (other.gameObject.CompareTag ("GoodJob")) {
			StartCoroutine ("goodJob");
		}else if (other.gameObject.CompareTag ("awsome")) {
			StartCoroutine ("Awsome");
		}else if (other.gameObject.CompareTag ("BeCareful")) {
			StartCoroutine ("CareFul");
		}else if (other.gameObject.CompareTag ("Way")) {
			StartCoroutine ("WayToGo");
		}else if (other.gameObject.CompareTag ("Jump")) {
			StartCoroutine ("Jump");
		}

	}


	/// <summary>
	/// Each pop-up coroutine shows one PopImages entry for 2 seconds of scaled time and then hides
	/// it. Entering the same tag again within 2 seconds starts a second coroutine. The first one
	/// still hides the image at its own 2-second mark, which cuts the second display short.
	/// </summary>
	IEnumerator Wheeling(){
		PopImages [0].gameObject.SetActive (true);
		yield return new WaitForSeconds (2f);
		PopImages [0].gameObject.SetActive (false);
	}
	IEnumerator goodJob(){
		PopImages [2].gameObject.SetActive (true);
		yield return new WaitForSeconds (2f);
		PopImages [2].gameObject.SetActive (false);
	}

	IEnumerator Awsome(){
		PopImages [5].gameObject.SetActive (true);
		yield return new WaitForSeconds (2f);
		PopImages [5].gameObject.SetActive (false);
	}
	IEnumerator CareFul(){
		PopImages [6].gameObject.SetActive (true);
		yield return new WaitForSeconds (2f);
		PopImages [6].gameObject.SetActive (false);
	}
	IEnumerator WayToGo(){
		PopImages [1].gameObject.SetActive (true);
		yield return new WaitForSeconds (2f);
		PopImages [1].gameObject.SetActive (false);
	}
	IEnumerator Jump(){
		PopImages [7].gameObject.SetActive (true);
		yield return new WaitForSeconds (2f);
		PopImages [7].gameObject.SetActive (false);
	}
	/// <summary>
	/// Level intro, started by name from Awake. For levels 1 to 11, 14 and 15 it shows SkipPanel,
	/// hides PlayUi and turns on the level object's Camera child for 15 seconds, then reverses that
	/// and starts TimeLeft. Levels 12 and 13 show InstructionPanel for 4 seconds instead. For any
	/// other Level it does nothing, so no countdown starts.
	/// </summary>
	IEnumerator CameraCoRutine(){
		if (PlayerPrefs.GetInt ("Level") == 1) {
			SkipPanel.SetActive (true);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			Levels [0].transform.FindChild ("Camera").gameObject.SetActive (true);
			// If OnCliCkSkip stops this coroutine during the wait, none of the lines after it run;
			// the skip handler repeats those steps itself.
			yield return new WaitForSeconds (15f);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (true);
			Levels [0].transform.FindChild ("Camera").gameObject.SetActive (false);
			SkipPanel.SetActive (false);
			// The countdown starts only here, so the intro does not use up any of the limit set in
			// Awake.
			StartCoroutine ("TimeLeft");

		} else if (PlayerPrefs.GetInt ("Level") == 2) {
			SkipPanel.SetActive (true);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			Levels [1].transform.FindChild ("Camera").gameObject.SetActive (true);
			yield return new WaitForSeconds (15f);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (true);
			Levels [1].transform.FindChild ("Camera").gameObject.SetActive (false);
			SkipPanel.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 3) {
			SkipPanel.SetActive (true);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			Levels [2].transform.FindChild ("Camera").gameObject.SetActive (true);
			yield return new WaitForSeconds (15f);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (true);
			Levels [2].transform.FindChild ("Camera").gameObject.SetActive (false);
			SkipPanel.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 4) {
			SkipPanel.SetActive (true);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			Levels [3].transform.FindChild ("Camera").gameObject.SetActive (true);
			yield return new WaitForSeconds (15f);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (true);
			Levels [3].transform.FindChild ("Camera").gameObject.SetActive (false);
			SkipPanel.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 5) {
			SkipPanel.SetActive (true);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			Levels [4].transform.FindChild ("Camera").gameObject.SetActive (true);
			yield return new WaitForSeconds (15f);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (true);
			Levels [4].transform.FindChild ("Camera").gameObject.SetActive (false);
			SkipPanel.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 6) {
			SkipPanel.SetActive (true);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			Levels [5].transform.FindChild ("Camera").gameObject.SetActive (true);
			yield return new WaitForSeconds (15f);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (true);
			Levels [5].transform.FindChild ("Camera").gameObject.SetActive (false);
			SkipPanel.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 7) {
			SkipPanel.SetActive (true);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			Levels [6].transform.FindChild ("Camera").gameObject.SetActive (true);
			yield return new WaitForSeconds (15f);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (true);
			Levels [6].transform.FindChild ("Camera").gameObject.SetActive (false);
			SkipPanel.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 8) {
			SkipPanel.SetActive (true);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			Levels [7].transform.FindChild ("Camera").gameObject.SetActive (true);
			yield return new WaitForSeconds (15f);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (true);
			Levels [7].transform.FindChild ("Camera").gameObject.SetActive (false);
			SkipPanel.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 9) {
			SkipPanel.SetActive (true);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			Levels [8].transform.FindChild ("Camera").gameObject.SetActive (true);
			yield return new WaitForSeconds (15f);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (true);
			Levels [8].transform.FindChild ("Camera").gameObject.SetActive (false);
			SkipPanel.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 10) {
			SkipPanel.SetActive (true);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			Levels [9].transform.FindChild ("Camera").gameObject.SetActive (true);
			yield return new WaitForSeconds (15f);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (true);
			Levels [9].transform.FindChild ("Camera").gameObject.SetActive (false);
			SkipPanel.SetActive (false);
			StartCoroutine ("TimeLeft");
		} else if (PlayerPrefs.GetInt ("Level") == 11) {
			SkipPanel.SetActive (true);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			Levels [10].transform.FindChild ("Camera").gameObject.SetActive (true);
			yield return new WaitForSeconds (15f);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (true);
			Levels [10].transform.FindChild ("Camera").gameObject.SetActive (false);
			SkipPanel.SetActive (false);
			StartCoroutine ("TimeLeft");


		} else if (PlayerPrefs.GetInt ("Level") == 12) {
			// This branch does not show SkipPanel, so the 4-second instruction panel runs to its
			// end before the countdown starts.
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			InstructionPanel.SetActive (true);
			yield return new WaitForSeconds (4f);
			InstructionPanel.SetActive (false);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (true);
			// These levels also reveal the CoinCounter1 element inside PlayUi.
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("CoinCounter1").gameObject.SetActive (true);
			StartCoroutine ("TimeLeft");

		} else if (PlayerPrefs.GetInt ("Level") == 13) {
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			InstructionPanel.SetActive (true);
			yield return new WaitForSeconds (4f);
			InstructionPanel.SetActive (false);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (true);
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("CoinCounter1").gameObject.SetActive (true);
			StartCoroutine ("TimeLeft");

		} else if (PlayerPrefs.GetInt ("Level") == 14) {
			SkipPanel.SetActive (true);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			Levels [13].transform.FindChild ("Camera").gameObject.SetActive (true);
			yield return new WaitForSeconds (15f);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (true);
			Levels [13].transform.FindChild ("Camera").gameObject.SetActive (false);
			SkipPanel.SetActive (false);
			StartCoroutine ("TimeLeft");

		} else if (PlayerPrefs.GetInt ("Level") == 15) {
			SkipPanel.SetActive (true);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			// Level 15 uses the camera under Levels[6], the object Awake activated for it.
			Levels [6].transform.FindChild ("Camera").gameObject.SetActive (true);
			yield return new WaitForSeconds (15f);
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (true);
			Levels [6].transform.FindChild ("Camera").gameObject.SetActive (false);
			SkipPanel.SetActive (false);
			StartCoroutine ("TimeLeft");

		}

	}



	/// <summary>
	/// Completion sequence, started from the Finish trigger. After a 0.1 second wait, a Level from
	/// 1 to 15 stops this object: the RMCRealisticMotorcycleController component is disabled, the
	/// Rigidbody is frozen in position and rotation, the timer text and PlayUi are hidden and the
	/// countdown is stopped, followed by a 1 second pause. All 15 level branches do the same steps.
	/// </summary>
	IEnumerator Complete(){
		yield return new WaitForSeconds (0.1f);
		if (PlayerPrefs.GetInt ("Level") == 1) {
			GetComponent<RMCRealisticMotorcycleController> ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("Time").gameObject.SetActive (false);
			// The countdown has to stop before the 1 second pause. With one second left, TimeLeft
			// would otherwise reach 0 during the pause and show the failed panel over a finished
			// run.
			StopCoroutine ("TimeLeft");
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
		
			yield return new WaitForSeconds (1f);
		
		} else if (PlayerPrefs.GetInt ("Level") == 2) {
			GetComponent<RMCRealisticMotorcycleController> ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("Time").gameObject.SetActive (false);
			StopCoroutine ("TimeLeft");
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			yield return new WaitForSeconds (1f);

		} else if (PlayerPrefs.GetInt ("Level") == 3) {
			GetComponent<RMCRealisticMotorcycleController> ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("Time").gameObject.SetActive (false);
			StopCoroutine ("TimeLeft");
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			yield return new WaitForSeconds (1f);

		} else if (PlayerPrefs.GetInt ("Level") == 4) {
			GetComponent<RMCRealisticMotorcycleController> ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("Time").gameObject.SetActive (false);
			StopCoroutine ("TimeLeft");
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			yield return new WaitForSeconds (1f);

		} else if (PlayerPrefs.GetInt ("Level") == 5) {
			GetComponent<RMCRealisticMotorcycleController> ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("Time").gameObject.SetActive (false);
			StopCoroutine ("TimeLeft");
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			yield return new WaitForSeconds (1f);

		} else if (PlayerPrefs.GetInt ("Level") == 6) {
			GetComponent<RMCRealisticMotorcycleController> ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("Time").gameObject.SetActive (false);
			StopCoroutine ("TimeLeft");
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			yield return new WaitForSeconds (1f);
		} else if (PlayerPrefs.GetInt ("Level") == 7) {
			GetComponent<RMCRealisticMotorcycleController> ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("Time").gameObject.SetActive (false);
			StopCoroutine ("TimeLeft");
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			yield return new WaitForSeconds (1f);

		} else if (PlayerPrefs.GetInt ("Level") == 8) {
			GetComponent<RMCRealisticMotorcycleController> ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("Time").gameObject.SetActive (false);
			StopCoroutine ("TimeLeft");
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			yield return new WaitForSeconds (1f);
		} else if (PlayerPrefs.GetInt ("Level") == 9) {
			GetComponent<RMCRealisticMotorcycleController> ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("Time").gameObject.SetActive (false);
			StopCoroutine ("TimeLeft");
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			yield return new WaitForSeconds (1f);

		} else if (PlayerPrefs.GetInt ("Level") == 10) {
			GetComponent<RMCRealisticMotorcycleController> ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("Time").gameObject.SetActive (false);
			StopCoroutine ("TimeLeft");
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			yield return new WaitForSeconds (1f);

		} else if (PlayerPrefs.GetInt ("Level") == 11) {
			GetComponent<RMCRealisticMotorcycleController> ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("Time").gameObject.SetActive (false);
			StopCoroutine ("TimeLeft");
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			yield return new WaitForSeconds (1f);
		} else if (PlayerPrefs.GetInt ("Level") == 12) {
			GetComponent<RMCRealisticMotorcycleController> ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("Time").gameObject.SetActive (false);
			StopCoroutine ("TimeLeft");
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			yield return new WaitForSeconds (1f);
		}else if (PlayerPrefs.GetInt ("Level") == 13) {
			GetComponent<RMCRealisticMotorcycleController> ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("Time").gameObject.SetActive (false);
			StopCoroutine ("TimeLeft");
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			yield return new WaitForSeconds (1f);
		}else if (PlayerPrefs.GetInt ("Level") == 14) {
			GetComponent<RMCRealisticMotorcycleController> ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("Time").gameObject.SetActive (false);
			StopCoroutine ("TimeLeft");
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			yield return new WaitForSeconds (1f);

		}else if (PlayerPrefs.GetInt ("Level") == 15) {
			GetComponent<RMCRealisticMotorcycleController> ().enabled = false;
			GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.FreezeAll;
			MainCanvas.transform.FindChild ("PlayUi").transform.FindChild ("Time").gameObject.SetActive (false);
			StopCoroutine ("TimeLeft");
			MainCanvas.transform.FindChild ("PlayUi").gameObject.SetActive (false);
			yield return new WaitForSeconds (1f);

		}
		// Reached for any Level value. Outside 1 to 15, the panel appears right after the 0.1
		// second wait, the player is not frozen and any running countdown keeps going; the
		// near-zero timeScale then stalls that countdown.
		LevelCompletePanel.SetActive (true);
		Time.timeScale = 0.0001f;
		AudioListener.volume = 0f;
	}

}
