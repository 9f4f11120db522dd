using UnityEngine;
using System.Collections;

/// <summary>
/// Draws the in-game HUD, the pause menu and the animated lose panel with immediate-mode GUI, and
/// manages the banner and interstitial ads around them.
/// </summary>
public class GUIManager : MonoBehaviour {
	/// <summary>
	/// Static so other scripts can read or set the pause and lose state; Start resets both to false
	/// on every scene load.
	/// </summary>
	public static bool ispaused=false;
	public static bool islosed ;
	
	public GUIStyle text_lose;
	public GUIStyle text_lose_alert;
	public Texture2D pause_btn;
	public Texture2D coins_bg;
	
	//pause 
	public Texture2D pause_bg;
	public Texture2D resume_btn;
	public Texture2D restart_btn;
	public Texture2D menu_btn;
	
	//losed
	public Texture2D losed_bg;
	/// <summary>
	/// The lose panel and its buttons start off-screen to the left, slide right, then rise about 50
	/// units.
	/// </summary>
	private float Xbg=-500.0f;
	private float Ybg=177.0f;
	public Texture2D losed_menu_btn;
	private float Xmenu=-500.0f;
	private float Ymenu=440.0f;
	public Texture2D losed_menu_restart;
	private float Xrestart=-300.0f;
	private float Yrestart=440.0f;
	
	
	//sound
	public AudioClip click_btn;
	
	//admob
	private bool isshowBanner=false;
	private bool showedbanner;
	public static bool hasInternet; 
	private bool runup=false; 
	
	private bool showStartApp;
	
	void Start () {
		ispaused=false;
		islosed=false;
		isshowBanner=false;
		showedbanner=false; 
		showStartApp=false;
		
		StartCoroutine(checkConnection());
	}
	/// <summary>
	/// Any request error sets hasInternet false; until the request finishes, the static flag keeps
	/// its earlier value.
	/// </summary>
	IEnumerator checkConnection() {
		WWW www=new WWW("http://www.google.com");
		yield return www;
		if (www.error != null){
			hasInternet =false;
		}else{
			hasInternet =true;
		}	
	}
	
	void Update () {
		if (islosed && Xbg<250.0f) {
			StartCoroutine(setRunUp());
			// Moves at 800 units per second: at 60 fps a step is about 13.3, so -500 reaches the
			// 200.5 clamp in under a second.
			Xbg += Time.deltaTime*800.0f;
			Xmenu += Time.deltaTime*800.0f;
			Xrestart += Time.deltaTime*800.0f;
			if(Xbg>200.5f){
				Xbg = 200.5f;
				Xmenu = 200.5f;
				Xrestart =400.5f;
			}
			
		}
		
		// Rises only after setRunUp sets runup, and stops once Ybg drops to 127 or below.
		if (islosed && Ybg>127.0f && runup) {
			Ybg -=Time.deltaTime*400.0f;
			Ymenu -=Time.deltaTime*400.0f;
			Yrestart -=Time.deltaTime*400.0f;
		}
		 
		
		if (Input.GetKeyDown(KeyCode.Escape) && !ispaused && !islosed) {
			ispaused=true;
		}
	}
	/// <summary>
	/// After 1.3 seconds the banner may be shown; a second later runup lets the panel rise and
	/// enables the restart button.
	/// </summary>
	IEnumerator setRunUp(){
		yield return new WaitForSeconds(1.3f);
		isshowBanner = true;
		yield return new WaitForSeconds(1.0f);  
		runup=true; 
	}
	void click_btn_f(){
		AudioSource.PlayClipAtPoint(click_btn, GameObject.Find("Main Camera").transform.position);
	}
	void OnGUI () {
		// A clear background makes boxes and buttons show only their textures.
		GUI.backgroundColor =Color.clear;
		
		GUI.Box(new Rect(10,10,155,75),coins_bg);
		if(!ispaused && !islosed ){
			showStartApp=false;
			if (GUI.Button(new Rect(670,10,82,83),pause_btn)) {
				click_btn_f();
				ispaused=true;
			}
		}
		//PAUSE
		if (ispaused) {
			// showStartApp keeps the interstitial from loading on every frame of a pause; resuming
			// clears it.
			if(!showStartApp ){ 
				AdmobAd.Instance().LoadInterstitialAd();
				showStartApp=true;
			}
			GameObject.Find("Main Camera").GetComponent<Animator>().enabled = false;
			GUI.Box(new Rect(200,100,400,300),pause_bg);
			if (GUI.Button(new Rect(280,150,230,53),resume_btn)) {
				click_btn_f();
				showStartApp=false;
				ispaused=false;
			}
			if (GUI.Button(new Rect(280,210,230,53),restart_btn)) {
				click_btn_f();
				Application.LoadLevel("zombie_city");
			}
			if (GUI.Button(new Rect(280,270,230,53),menu_btn)) {
				click_btn_f();
				Application.LoadLevel("menu");
			}
		}
		//END PAUSE
		//LOSED
		if (islosed) {
			// Ybg stays at 177 only before the panel rises, so the banner is hidden during the
			// first slide.
			if(Ybg==177.0f && !isshowBanner){   
				AdmobAd.Instance().HideBannerAd();
			} 
			if(isshowBanner && !showedbanner){ 
				AdmobAd.Instance().ShowBannerAd();
				showedbanner=true;
			}   
			GameObject.Find("Main Camera").GetComponent<Animator>().enabled = false; 
			GUI.Box(new Rect(Xbg,Ybg,400,273),losed_bg);
			if(GUI.Button(new Rect(Xmenu,Ymenu,200,43),losed_menu_btn) )  {
				if(!showStartApp ){ 
					AdmobAd.Instance().LoadInterstitialAd();
					showStartApp=true;
				}
				click_btn_f();
				Application.LoadLevel("menu");
			}
			
			if(GUI.Button(new Rect(Xrestart,Yrestart,200,43),losed_menu_restart))  {
				click_btn_f();
				// The click sound always plays, but the level reloads only after runup.
				if(runup){				
					Application.LoadLevel("zombie_city");
				}
			}						
			GUI.Label(new Rect(Xbg+40,Ybg+50,400,200),"YOUR CURRENT \n SCORE: "+Main_Control.scores+", WAVE: "+Main_Control.level,text_lose); 
			GUI.Label(new Rect(Xbg+40,Ybg+130,400,200),"YOUR MAX \n SCORE: "+Main_Control.top_scores+", MAX WAVE:"+Main_Control.top_level,text_lose);
			if (hasInternet) {
				// If the current score equals or beats the top score, the record message is shown.
				if(Main_Control.top_scores> Main_Control.scores){ 
					GUI.Label(new Rect(Xbg+40,Ybg+190,400,200),"YOU MUST TRY MORE !!!",text_lose_alert);
				}else{
					GUI.Label(new Rect(Xbg+40,Ybg+190,400,200),"NEW RECORD in LEADERBOARD !!!",text_lose_alert);
				}				
			}else{
				GUI.Label(new Rect(Xbg+40,Ybg+190,400,200),"No internet connection !!!", text_lose_alert);
			}			
		}
		//END LOSED
	}
}
