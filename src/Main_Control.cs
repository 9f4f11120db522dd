/*
 * Runs the in-game loop: it draws score, health and grenade count, records a new best score and
 * level when health drops below 1, switches monster spawning on or off, and drives the 3D pause
 * menu. The menu works through flags. The Pause, Resume, Restart and Quit scripts set isPause,
 * isResume, isRestart or isQuit on the Main_Control of the object named "Main Camera", and Update
 * acts on them the next frame. The score is static, so other scripts add to it through SetDiem and
 * NextWave reads it. The best score and level are loaded from PlayerPrefs in Start and written
 * back when beaten.
 */
using UnityEngine;
using System.Collections;

public class Main_Control : MonoBehaviour
{
	public GameObject pre_zombie_bird;
	public GameObject pre_city;
	public GameObject pre_zombie_big;
	public GameObject pre_zombie_small;
	public GameObject pre_tree;
	public GameObject pre_rock;
	
	public GameObject pre_Pause_text;

	public GameObject pre_Resume;
	public GameObject pre_Quit;
	public GameObject pre_Restart;

	public bool isCreateMonter;
	public bool isCreateMap;

	public bool isRestart;
	public bool isResume;
	public bool isQuit;

	public bool isPause;
	public bool isFailed;

	public bool isSuccess;

	/// <summary>
	/// Static best score and level, loaded in Start and raised in Update when the current run beats
	/// them.
	/// </summary>
	public static  int top_scores;
	public static  int level;
	public static  int top_level;
	/// <summary>
	/// Static, so it outlives a scene reload; Start resets it to 0 for each new run.
	/// </summary>
	public static int scores = 0;

	public GUIStyle score_text;

	void Start ()
	{
        // The GUI label rectangles below are fixed pixel positions laid out for this 800x480
        // fullscreen size.
        Screen.SetResolution(800, 480, true);
		scores = 0;

		this.isCreateMap = false;
		this.isCreateMonter = true;

		// Both keys default to 0 when nothing has been saved yet.
		top_scores= PlayerPrefs.GetInt("top_score",0);
		top_level= PlayerPrefs.GetInt("top_level",0);
	}

	void OnGUI ()
	{
		GUI.Label(new Rect(60, 40, 400, 200), scores.ToString(), score_text);
		GUI.Label(new Rect(650, 337, 400, 200), Health._Health.ToString(), score_text);

        GUI.Label(new Rect(110, 344, 400, 200), GameObject.Find("text-grenades").GetComponent<GUIText>().text, score_text);
	}

	void Update ()
	{
		// This runs every frame while health stays below 1, but after the first save top_scores
		// equals scores, so the save repeats only if the score still grows.
		if ( Health._Health<1){
			GUIManager.islosed = true;
			// The level saved with the best score is the current wave number kept by NextWave.
			level = GameObject.Find("Main Camera").GetComponent<NextWave>()._INextWave;
			// The new best score is saved locally always and uploaded only when there is internet
			// access; the main menu uploads the saved best score when it starts.
			if (scores > top_scores)
			{
				PlayerPrefs.SetInt("top_score", Main_Control.scores);
				PlayerPrefs.SetInt("top_level",level);
				top_scores = scores;
				top_level = level;
				if (GUIManager.hasInternet)
					StartCoroutine(senddata());
			}
		}

		if (!GUIManager.ispaused || !GUIManager.islosed)
		{
			CreatePrefabs();
			if (isCreateMap == false)
			{
				if (isCreateMonter == true)
				{
					gameObject.GetComponent<CreateMonster>().enabled = true;
				}
				else if (isCreateMonter == false)
				{
					gameObject.GetComponent<CreateMonster>().enabled = false;
				}
			}
		}

		// The 3D Pause button sets isPause: the game pauses and the 3D pause menu is made once;
		// whenever the game is not paused, the menu is gone.
		if (isPause && !GameObject.Find("Pause_text"))
		{
			GUIManager.ispaused = true;
			// The objects get fixed names so Find can reach them later; the Find("Pause_text")
			// guard above relies on this name so the menu is built only once.
			Instantiate(pre_Pause_text).name = "Pause_text";
			Instantiate(pre_Resume).name = "Resume";
			Instantiate(pre_Restart).name = "Restart";
			Instantiate(pre_Quit).name = "Quit";
		}
		// Cleared every frame, so one click on the Pause object acts once.
		isPause = false;
		OnButtonMenu();
		if (!GUIManager.ispaused) DestroyButtonMenu();

		if (GameObject.Find("Pause_text"))
		{
			// Centres the pause text horizontally and keeps its y, width and height; for example,
			// a width of 200 on an 800-wide screen gives x = 400 - 100 = 300.
			GameObject.Find("Pause_text").GetComponent<GUITexture>().pixelInset = new Rect(Screen.width / 2 - GameObject.Find("Pause_text").GetComponent<GUITexture>().pixelInset.width / 2, GameObject.Find("Pause_text").GetComponent<GUITexture>().pixelInset.y, GameObject.Find("Pause_text").GetComponent<GUITexture>().pixelInset.width, GameObject.Find("Pause_text").GetComponent<GUITexture>().pixelInset.height);
		}
	}

    /// <summary>
    /// The player name is Base64 encoded, then escaped, so it goes into the URL path as one segment.
    /// </summary>
    IEnumerator senddata()
    {
        // Falls back to "PlayerName" when no username has been stored.
        byte[] bytesToEncode = System.Text.Encoding.UTF8.GetBytes(PlayerPrefs.GetString("username", "PlayerName"));
        string encodedText = System.Uri.EscapeDataString(System.Convert.ToBase64String(bytesToEncode));

        // The path segments are, in order: device id, encoded name, score, 0 and the level.
        string webtext = "http://www.leaderboard.example/leaderboardudid/savedata/monsters_hunter/" + SystemInfo.deviceUniqueIdentifier + "/" + encodedText + "/" + scores+"/0/"+level + "";
        WWW request = new WWW(webtext);
        // Waits for the request to finish; the response is not read.
        yield return request;
    }

	public void CreatePrefabs ()
	{
	}

	void OnButtonMenu ()
	{
		// Resume is checked first, then Restart, then Quit, so only one action runs per frame.
		if (GameObject.Find("Main Camera").GetComponent<Main_Control>().isResume == true)
		{
			DestroyButtonMenu();
			GameObject.Find("Main Camera").GetComponent<Main_Control>().isResume = false;
			GUIManager.ispaused = false;
		}
		else if (GameObject.Find("Main Camera").GetComponent<Main_Control>().isRestart == true)
		{
			DestroyPrefabs();
			// Reloading the scene builds fresh components, so isRestart does not need to be
			// cleared here.
			Application.LoadLevel("zombie_city");
		}
		else if (GameObject.Find("Main Camera").GetComponent<Main_Control>().isQuit == true)
		{
			DestroyPrefabs();
			DestroyButtonMenu();
			Application.Quit();
		}
	}

	void DestroyButtonMenu ()
	{
		Destroy(GameObject.Find("Resume"));
		Destroy(GameObject.Find("Restart"));
		Destroy(GameObject.Find("Quit"));
		Destroy(GameObject.Find("Pause_text"));
	}

	/// <summary>
	/// Destroys every object tagged monster, metal, dirt or gun, then sets isCreateMap so Update
	/// stops toggling CreateMonster.
	/// </summary>
	public void DestroyPrefabs ()
	{
		GameObject[] zombi = GameObject.FindGameObjectsWithTag("monster");
		GameObject[] wall = GameObject.FindGameObjectsWithTag("metal");
		GameObject[] box = GameObject.FindGameObjectsWithTag("dirt");
		GameObject[] guns = GameObject.FindGameObjectsWithTag("gun");

		foreach (GameObject Bx in box)
		{
			Destroy(Bx);
		}

		foreach (GameObject Wall in wall)
		{
			Destroy(Wall);
		}

		foreach (GameObject z in zombi)
		{
			Destroy(z);
		}

		foreach (GameObject gun in guns)
		{
			Destroy(gun);
		}

		isCreateMap = true;
	}

	/// <summary>
	/// Clears the tagged objects, waits two seconds, then calls CreatePrefabs.
	/// </summary>
	IEnumerator WaitMe ()
	{
		DestroyPrefabs();
		yield return new WaitForSeconds(2);
		CreatePrefabs();
	}

	//add Score
	public void SetDiem (int _diem)
	{
		// Adds to the shared static score; a negative value lowers it.
		scores = scores + _diem;
	}

  
}
