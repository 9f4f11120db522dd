/*
 * Drives the title screen with immediate-mode GUI: a set of bool flags picks which panels OnGUI
 * draws on each call (main buttons, first-run name entry, leaderboard, help, options, audio,
 * video), and buttons flip those flags. Start fixes the resolution, fills both leaderboard tables
 * with "_" placeholders, loads or builds the player name, then runs sendscore. sendscore uploads
 * the saved top score and level, and only after that request finishes does it launch getdata and
 * getdataTop, which fill the personal and top tables from XML replies. XMLNode and XMLNodeList let
 * those replies be walked with '>'-separated paths.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
[UnityEngine.ExecuteInEditMode]
public class MainMenu : MonoBehaviour
{
    /// <summary>
    /// Field defaults: Unity serialization can replace the public ones (ismainmenu, firstlang,
    /// secondlang, username) with inspector values, and ChangeLanguage can replace the label
    /// strings.
    /// </summary>
    public MainMenu()
    {
        ismainmenu = true;
        firstlang = "eng";
        secondlang = "rus";
        newgame = "New Game";
        leaderboard = "Leaderboard";
        options = "Options";
        exit = "Exit";
        Audio = "Audio";
        volume = "Volume";
        video = "Video";
        quality = "Quality";
        back = "Back";
        saythanx = "Say thanx, click here";
        sub = "SUBSCRIBE";
        username = "PlayerName";
    }
    
    public virtual void Start()
    {
        // The GUI rectangles below are fixed pixel positions, so this call sets the screen size
        // they are placed against.
        Screen.SetResolution(800, 480, true);
        // Chooses the starting panel from the inspector flags: ismainmenu wins; otherwise, if
        // isleaderboard is already set, the leaderboard shows; otherwise the options panel opens.
        if(ismainmenu)
        {
            mainmenu = true;
        }
        else if(isleaderboard)
        {
            isleaderboard = true;
        }
        else
        {
            optons = true;
        }
        // 0 shows the personal table, 1 the top table; the two side buttons on the leaderboard
        // switch it.
        my_or_top = 0;
        // Seven slots per column; getdata and getdataTop write by a running index into these
        // arrays, so a reply must hold at most seven entries.
        _rank = new string[7];
        _rank_top = new string[7];
        _username = new string[7];
        _username_top = new string[7];
        _score = new string[7];
        _score_top = new string[7];
        _level = new string[7];
        _level_top = new string[7];
        // "_" marks an empty slot. Rows the server does not return keep it, and OnGUI checks
        // _rank[0] against it before drawing the highlight bar.
        for(int i = 0; i < 7; ++i)
        {
            this._rank[i] = "_";
            this._username[i] = "_";
            this._score[i] = "_";
            this._level[i] = "_";
            this._rank_top[i] = "_";
            this._username_top[i] = "_";
            this._score_top[i] = "_";
            this._level_top[i] = "_";
        }
        // A saved name means first-run entry is done, so the main buttons appear at once;
        // otherwise show_buttons stays false until the name dialog saves one.
        if(PlayerPrefs.HasKey("username"))
        {
            username = PlayerPrefs.GetString("username");
            show_buttons = true;
        }
        else
        {
            // The default name is "Player-" followed by the first five characters of the device
            // identifier, which must be at least five characters long.
            username = "Player-" + SystemInfo.deviceUniqueIdentifier.Substring(0, 5);
        }
        // The reads start once the upload is done, so they show the new score.
        StartCoroutine_Auto(sendscore());
    }
    
    /// <summary>
    /// Sends the device id, the encoded name, top_score, a literal 0 and top_level (default 1) as
    /// path segments. It reads the name from PlayerPrefs rather than the username field, so on
    /// first run, before a name is saved, "PlayerName" is sent. The reply is not inspected, and
    /// both reads start once the request finishes.
    /// </summary>
    public virtual IEnumerator sendscore()
    {
        // The name is Base64-encoded, then escaped, so its '/' and '+' stay in one URL path segment.
        byte[] bytesToEncode = System.Text.Encoding.UTF8.GetBytes(PlayerPrefs.GetString("username", "PlayerName"));
        // Example: "Bob" becomes the UTF-8 bytes 42 6F 62, then Base64 "Qm9i", which escaping
        // leaves unchanged; a '+', '/' or '=' in the Base64 text would become %2B, %2F or %3D.
        string encodedText = System.Uri.EscapeDataString(System.Convert.ToBase64String(bytesToEncode));
        string webtext = "http://leaderboard.example/leaderboardudid/savedata/monsters_hunter/" + SystemInfo.deviceUniqueIdentifier + "/" + encodedText + "/" + PlayerPrefs.GetInt("top_score") + "/0/" + PlayerPrefs.GetInt("top_level", 1);
        WWW request = new WWW(webtext);
        yield return request;
        StartCoroutine_Auto(getdata());
        StartCoroutine_Auto(getdataTop());
    }
    
    /// <summary>
    /// Plays the click clip once at the camera; the scene needs an object named "Main Camera", or
    /// the lookup returns null.
    /// </summary>
    public virtual void click_btn_f()
    {
        AudioSource.PlayClipAtPoint(click_btn, GameObject.Find("Main Camera").transform.position);
    }
    
    /// <summary>
    /// Fills the personal table. The reply text is parsed into an XMLNode tree, and each entry
    /// under the id list is copied into the next slot, starting at slot 0.
    /// </summary>
    public virtual IEnumerator getdata()
    {
        WWW test = new WWW("http://leaderboard.example/leaderboardudid/index/monsters_hunter/" + SystemInfo.deviceUniqueIdentifier + "/aaa/-1/3");
        yield return test;
        XMLParser parser = new XMLParser();
        XMLNode node = parser.Parse(test.text);
        int temp = 0;
        // The path resolves root to its list, item 0, result to its list, item 0, then id, whose
        // list is returned because it is the last step.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(node.GetNodeList("root>0>result>0>id"));
        while (enumerator.MoveNext())
        {
            XMLNode n = (XMLNode)enumerator.Current;
            // Each value path such as "rank>0>_text" takes the first rank child and returns the
            // string under its "_text" key.
            _rank[temp] = n.GetValue("rank>0>_text");
            _username[temp] = n.GetValue("username>0>_text");
            _score[temp] = n.GetValue("score>0>_text");
            _level[temp] = n.GetValue("level>0>_text");
            temp++;
        }
    }
    
    /// <summary>
    /// Same parsing as getdata, but with different request parameters, and it fills the _top arrays
    /// shown when my_or_top is 1.
    /// </summary>
    public virtual IEnumerator getdataTop()
    {
        WWW test = new WWW("http://leaderboard.example/leaderboardudid/index/monsters_hunter/" + SystemInfo.deviceUniqueIdentifier + "/aaa/1/7");
        yield return test;
        XMLParser parser = new XMLParser();
        XMLNode node = parser.Parse(test.text);
        int temp = 0;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(node.GetNodeList("root>0>result>0>id"));
        while (enumerator.MoveNext())
        {
            XMLNode n = (XMLNode)enumerator.Current;
            _rank_top[temp] = n.GetValue("rank>0>_text");
            _username_top[temp] = n.GetValue("username>0>_text");
            _score_top[temp] = n.GetValue("score>0>_text");
            _level_top[temp] = n.GetValue("level>0>_text");
            temp++;
        }
    }
    
    public virtual void Update()
    {
        // Escape is also what the Android back button reports, so it quits from any panel.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
    
    /// <summary>
    /// Unity can call this several times per frame, once per GUI event, so clicks only set flags
    /// and the next call draws the new panel. The flags are not exclusive: the name dialog draws
    /// whenever no name is saved, on top of any other panel.
    /// </summary>
    public virtual void OnGUI()
    {
        string[] names = QualitySettings.names;
        if(mainmenu)
        {
            // Edits to the name here stay in username and are saved to PlayerPrefs only when the
            // play button is pressed.
            if(show_buttons)
            {
                GUI.Label(new Rect(40, 360, 100, 20), "Change Name", TextSmall);
                username = GUI.TextField(new Rect(40, 380, 200, 20), this.username, 25);
            }
            // A clear background color lets the texture buttons draw without the default box
            // behind them; the saved color is restored after the main buttons.
            UnityEngine.Color temp = GUI.backgroundColor;
            GUI.backgroundColor = Color.clear;
            if(GUI.Button(new Rect(700, 335, 72, 72), rateme))
            {
                click_btn_f();
                Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.monsterhunter3d");
            }
            if(GUI.Button(new Rect(700, 237, 72, 72), moreapp))
            {
                click_btn_f();
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
            }
            if(GUI.Button(new Rect(700, 150, 72, 72), help))
            {
                click_btn_f();
                ishelp = true;
            }
            if(show_buttons)
            {
                if(GUI.Button(new Rect(345, 150, 270, 75), race_btn))
                {
                    // Saves the current name before loading the "zombie_city" scene, so the next
                    // sendscore uploads it.
                    PlayerPrefs.SetString("username", this.username);
                    click_btn_f();
                    Application.LoadLevel("zombie_city");
                }
                if(GUI.Button(new Rect(370, 223, 220, 65), leaderboard_btn))
                {
                    click_btn_f();
                    isleaderboard = true;
                }
                if(GUI.Button(new Rect(395, 287, 175, 65), option_btn))
                {
                    click_btn_f();
                    optons = true;
                }
                if(GUI.Button(new Rect(413, 350, 140, 55), exit_btn))
                {
                    click_btn_f();
                    Application.Quit();
                }
            }
            GUI.backgroundColor = temp;
        }
        if(!PlayerPrefs.HasKey("username"))
        {
            UnityEngine.Color initialColor = GUI.backgroundColor;
            GUI.backgroundColor = Color.clear;
            GUI.Box(new Rect(260, 150, 440, 469), menu_bg_item);
            GUI.Label(new Rect(350, 190, 30, 20), "Your name ?", Textz);
            GUI.backgroundColor = initialColor;
            // Naming the field and focusing it on every call keeps keyboard input in the name box
            // until the dialog closes.
            GUI.SetNextControlName("usernameEdit");
            username = GUI.TextField(new Rect(250, 240, 400, 100), this.username, 25, this.Usernamebg);
            GUI.FocusControl("usernameEdit");
            GUI.backgroundColor = Color.clear;
            if(GUI.Button(new Rect(375, 310, 186, 60), menu_play_first))
            {
                click_btn_f();
                PlayerPrefs.SetString("username", username);
                // Saving the key also hides this dialog from the next call, since it draws only
                // while the key is missing.
                show_buttons = true;
            }
        }
        if(isleaderboard)
        {
            mainmenu = false;
            GUI.backgroundColor = Color.clear;
            GUI.Box(new Rect(260, 150, 440, 469), menu_bg_item);
            GUI.Label(new Rect(300, 178, 30, 20), "RANK", TextSmall);
            GUI.Label(new Rect(370, 178, 30, 20), "USERNAME", TextSmall);
            GUI.Label(new Rect(520, 178, 30, 20), "SCORE", TextSmall);
            GUI.Label(new Rect(620, 178, 30, 20), "LEVEL", TextSmall);
            // The bar is drawn only once personal rows have arrived. It sits at y 268 for the
            // personal view and y 209 for the top view.
            if(_rank[0] != "_")
            {
                if(my_or_top == 0)
                {
                    GUI.Box(new Rect(180, 268, 600, 25), leaderboard_item_bg);
                }
                else
                {
                    GUI.Box(new Rect(180, 209, 600, 25), leaderboard_item_bg);
                }
            }
            // Row y is (Screen.height - 150) / 2 + 20 * i + 50; at 480 high that is 165 + 50 = 215
            // for i = 0, stepping by 20 to 335. The bar at 209 sits behind row 0, and the one at
            // 268 behind row 3 at 275.
            for (int i = 0; i < 7; i += 1)
            {
                if(my_or_top == 0)
                {
                    GUI.Label(new Rect(300, (Screen.height - 150) / 2 + 20 * i + 50, 30, 20), _rank[i], TextSmall);
                    GUI.Label(new Rect(370, (Screen.height - 150) / 2 + 20 * i + 50, 30, 20), _username[i], TextSmall);
                    GUI.Label(new Rect(520, (Screen.height - 150) / 2 + 20 * i + 50, 30, 20), _score[i], TextSmall);
                    GUI.Label(new Rect(620, (Screen.height - 150) / 2 + 20 * i + 50, 30, 20), _level[i], TextSmall);
                }
                if(my_or_top == 1)
                {
                    GUI.Label(new Rect(300, (Screen.height - 150) / 2 + 20 * i + 50, 30, 20), _rank_top[i], TextSmall);
                    GUI.Label(new Rect(370, (Screen.height - 150) / 2 + 20 * i + 50, 30, 20), _username_top[i], TextSmall);
                    GUI.Label(new Rect(520, (Screen.height - 150) / 2 + 20 * i + 50, 30, 20), _score_top[i], TextSmall);
                    GUI.Label(new Rect(620, (Screen.height - 150) / 2 + 20 * i + 50, 30, 20), _level_top[i], TextSmall);
                }
            }
            if(GUI.Button(new Rect(720, 150, 50, 50), myrank_btn))
            {
                click_btn_f();
                my_or_top = 0;
            }
            if(GUI.Button(new Rect(720, 250, 50, 50), toprank_btn))
            {
                click_btn_f();
                my_or_top = 1;
            }
            if(GUI.Button(new Rect(720, 350, 50, 50), back_btn))
            {
                click_btn_f();
                isleaderboard = false;
                mainmenu = true;
            }
        }
        if(ishelp)
        {
            mainmenu = false;
            GUI.backgroundColor = Color.clear;
            GUI.Box(new Rect(260, 150, 440, 469), menu_bg_item);
            GUI.Label(new Rect(465, 135, 30, 20), "HELP", Textz);
            GUI.Label(new Rect(300, 180, 400, 200), "Slide on your screen to kill all monsters.\nTry to live as long as possible\n\nIf you like my games, Rate it \nin Play Store! \n\n" + "Publisher:Sample Studio\n" + "\nwebsite: samplestudio.example\ncontact:contact@samplestudio.example" + "\n\n                  copyright@SampleStudio", TextSmall);
            GUI.backgroundColor = Color.clear;
            if(GUI.Button(new Rect(720, 350, 50, 50), back_btn))
            {
                click_btn_f();
                ishelp = false;
                mainmenu = true;
            }
        }
        if(optons)
        {
            mainmenu = false;
            GUI.backgroundColor = Color.clear;
            GUI.Box(new Rect(260, 150, 440, 469), menu_bg_item);
            GUI.Label(new Rect(465, 135, 30, 20), "OPTION", Textz);
            // At 800 x 480 the Audio button is at x (800 - 200) / 2 + 80 = 380, y 330 / 2 + 50 =
            // 215; the Video button's y is 431 / 2 + 50 = 265 with integer division.
            if(GUI.Button(new Rect((Screen.width - 200) / 2 + 80, (Screen.height - 150) / 2 + 50, 200, 50), Audio, Buttonz))
            {
                click_btn_f();
                Audiob = true;
            }
            if(GUI.Button(new Rect((Screen.width - 200) / 2 + 80, (Screen.height - 49) / 2 + 50, 200, 50), video, Buttonz))
            {
                click_btn_f();
                Videob = true;
            }
            if(GUI.Button(new Rect(720, 350, 50, 50), back_btn))
            {
                click_btn_f();
                optons = false;
                mainmenu = true;
            }
        }
        if(Audiob)
        {
            // Clearing optons here hides the options panel from the next call while the audio
            // panel shows; the back button sets it again.
            optons = false;
            UnityEngine.Color initialGUIbackgroundcolor = GUI.backgroundColor;
            GUI.backgroundColor = Color.clear;
            GUI.Box(new Rect(260, 150, 440, 469), menu_bg_item);
            GUI.Label(new Rect(465, 135, 30, 20), "AUDIO", Textz);
            GUI.Label(new Rect(480, 250, 10, 10), volume, Textz);
            if(GUI.Button(new Rect(720, 300, 50, 50), back_btn))
            {
                click_btn_f();
                Audiob = false;
                optons = true;
            }
            GUI.backgroundColor = initialGUIbackgroundcolor;
            GUI.skin = Slider;
            // The slider sets the global AudioListener.volume directly within 0 to 1 on each call;
            // the value is not written to PlayerPrefs.
            AudioListener.volume = GUI.HorizontalSlider(new Rect(330, 270, 300, 30), AudioListener.volume, 0, 1);
        }
        if(Videob)
        {
            optons = false;
            GUI.backgroundColor = Color.clear;
            GUI.Box(new Rect(260, 150, 440, 469), menu_bg_item);
            GUI.Label(new Rect(465, 135, 30, 20), "QUALITY", Textz);
            GUILayout.BeginArea(new Rect(370, 200, 200, 350));
            GUILayout.BeginVertical();
            // One button per entry in QualitySettings.names; the index i is the quality level
            // passed on, and true applies the expensive changes as well.
            for (int i = 0; i < names.Length; i += 1)
            {
                if(GUILayout.Button(names[i], Buttonz, GUILayout.Height(20)))
                {
                    click_btn_f();
                    QualitySettings.SetQualityLevel(i, true);
                }
            }
            GUILayout.EndVertical();
            GUILayout.EndArea();
            if(GUI.Button(new Rect(720, 350, 50, 50), back_btn))
            {
                click_btn_f();
                Videob = false;
                optons = true;
            }
        }
    }
    
    /// <summary>
    /// Only "eng" and "rus" are recognized; any other value leaves every label as it was.
    /// </summary>
    public virtual void ChangeLanguage(string lang)
    {
        if(lang == "eng")
        {
            newgame = "New Game";
            leaderboard = "Leaderboard";
            options = "Options";
            exit = "Exit";
            Audio = "Audio";
            volume = "Volume";
            video = "VIDEO";
            quality = "QUALITY";
            back = "Back";
            saythanx = "Say thanx, click here";
            sub = "SUBSCRIBE on youtube";
        }
        if(lang == "rus")
        {
            newgame = "Новая игра";
            leaderboard = "Leaderboard";
            options = "Опции";
            exit = "Выход";
            Audio = "Аудио";
            volume = "Громкость";
            video = "Видео";
            quality = "Качество";
            back = "Назад";
            saythanx = "Скажи спасибо, нажми сюда";
            sub = "ПОДПИСАТЬСЯ на youtube";
        }
    }
    
    public virtual void Main()
    {
    }

    public AudioClip click_btn;

    public Texture2D rateme;

    public Texture2D moreapp;

    public Texture2D help;

    public Texture2D race_btn;

    public Texture2D leaderboard_btn;

    public Texture2D option_btn;

    public Texture2D exit_btn;

    public Texture2D back_btn;

    public Texture2D myrank_btn;

    public Texture2D toprank_btn;

    public Texture2D menu_bg_item;

    public Texture2D menu_play_first;

    public Texture2D leaderboard_item_bg;

    public bool ismainmenu;

    public bool isleaderboard;

    public bool ishelp;

    public string firstlang;

    public Texture2D firstlangtexture;

    public string secondlang;

    public Texture2D secondlangtexture;

    public string newgamelevelname;

    public GUIStyle Buttonz;

    public GUIStyle Buttonzs;

    public GUISkin Slider;

    public GUIStyle Textz;

    public GUIStyle TextSmall;

    public GUIStyle Usernamebg;

    private string newgame;

    private string leaderboard;

    private string options;

    private string exit;

    private string Audio;

    private bool Audiob;

    private string volume;

    private string video;

    private bool Videob;

    private string quality;

    private string back;

    private string saythanx;

    private string sub;

    public string username;

    private bool mainmenu;

    private bool optons;

    private bool show_buttons;

    private string[] _rank;

    private string[] _username;

    private string[] _score;

    private string[] _level;

    private string[] _rank_top;

    private string[] _username_top;

    private string[] _score_top;

    private string[] _level_top;

    /// <summary>
    /// Selects which table the leaderboard draws: 0 personal, 1 top; other values draw no rows.
    /// </summary>
    public int my_or_top;
}
[System.Serializable]
public class XMLNode : Hash
{
    public XMLNode()
    {
    }
    
    /// <summary>
    /// The typed getters cast with 'as', so a path ending at a different kind of object yields null
    /// instead of throwing.
    /// </summary>
    public virtual XMLNodeList GetNodeList(string path)
    {
        return GetObject(path) as XMLNodeList;
    }
    
    public virtual XMLNode GetNode(string path)
    {
        return GetObject(path) as XMLNode;
    }
    
    public virtual string GetValue(string path)
    {
        return GetObject(path) as string;
    }
    
    /// <summary>
    /// Splits the path on '&gt;' and alternates between name steps and index steps: a name that
    /// yields an Array switches to index mode, and the next step picks an element by number. A name
    /// that yields anything else ends the walk and returns that value, logging the consumed prefix
    /// if steps remain. For example, "rank&gt;0&gt;_text" goes rank to its list, 0 to its node,
    /// then _text to the string, which is returned.
    /// </summary>
    private object GetObject(string path)
    {
        string[] names = path.Split('>');
        XMLNode node = this;
        XMLNodeList nodelist = null;
        bool iterating = false;
        object value = null;
        for (int i = 0; i < names.Length; i += 1)
        {
            if(iterating)
            {
                object _node = nodelist[UnityBuiltins.parseInt(names[i])];
                // The cast requires an index step to land on an XMLNode; any other element throws
                // InvalidCastException.
                node = (XMLNode)_node;
                value = _node;
                iterating = false;
            }
            else
            {
                value = node[names[i]];
                if(value is Array)
                {
                    nodelist = (XMLNodeList)value;
                    iterating = true;
                }
                else
                {
                    if(i != names.Length - 1)
                    {
                        string truncated = string.Empty;
                        for (int j = 0; j <= i; j += 1)
                        {
                            // The logged prefix starts with '>', for example ">root>0>x".
                            truncated = (truncated + ">" + names[j]);
                        }
                        UnityEngine.Debug.Log("xml path search truncated. Wanted: " + path + " got: " + truncated);
                    }
                    return value;
                }
            }
        }
        // Reaching the end here means the last step was an index, which returns that node, or a
        // name holding a list, which returns the list.
        if(iterating)
        {
            return nodelist;
        }
        else
        {
            return node;
        }
    }
}
[System.Serializable]
public class XMLNodeList : Array
{
    public XMLNodeList()
    {
    }
}
