/*
 * Draws the in-game IMGUI menu. A corner button opens a column of RESTART, RESUME, AUDIO and QUIT
 * buttons, and AUDIO and QUIT each open their own window. Three flags hold the state:
 * isShowMenuInGame, isWindowAudio and isWindowQuit. While the audio window is open, the column's
 * buttons do nothing. Update recomputes the layout from the screen size, so OnGUI always uses
 * current values. The GUITexture on the object named "delivery" is shown with the menu and hidden
 * when it closes.
 */
using UnityEngine;
using System.Collections;

public class MenuInGame : MonoBehaviour
{
    private bool isWindowQuit;
    #region========button position==============

    private float fWidth, fHeight, fTopFirst, fLeft, fSpace;
    #endregion
    public GUISkin _SkinButton;
    public Texture2D _Menu;
    public GUISkin skin;

    private bool isShowMenuInGame;

    public GUIStyle buttonMenu;

    private bool isWindowAudio;
    public Texture2D audioTexture;
    public Texture2D activeAllAudio;
    public Texture2D activeNen;
    public GUIStyle buttonAudio;

    void Start()
    {
        isShowMenuInGame = false;
        isWindowQuit = false;

        fSpace = 10;
        fWidth = 0;
        fHeight = 0;
        fTopFirst = 0;
        fLeft = 0;
    }

    void Update()
    {
        #region========button position==============
        // On an 800x480 screen: fWidth = 133 (integer division), fHeight = 48, fTopFirst = 240 -
        // 48 - 80 = 112, fLeft = 400 - 66.5 = 333.5.
        fWidth = Screen.width / 6; fHeight = Screen.height / 10;
        fTopFirst = Screen.height / 2 - fHeight - 80; fLeft = Screen.width / 2 - fWidth / 2;
        fSpace = 10;
        #endregion
    }

    void OnGUI()
    {
        GUI.skin = _SkinButton;

        if(isShowMenuInGame){
            
            #region========Pause.png==============
            GameObject.Find("delivery").GetComponent<GUITexture>().enabled = true;
            #endregion
            // GUI.Button runs before the flag test, so the button is still drawn and clicks
            // register, but the action is skipped while the audio window is open.
            if (GUI.Button(new Rect(fLeft, fTopFirst, fWidth, fHeight), "RESTART") && !isWindowAudio)
            {
                // Clears Unity's asset cache before reloading the scene.
                Caching.CleanCache();
                Application.LoadLevel("zombie_city");
            }

            if (GUI.Button(new Rect(fLeft, fTopFirst + fHeight + fSpace, fWidth, fHeight), "RESUME") && !isWindowAudio)
            {
                #region========Pause.png==============
                GameObject.Find("delivery").GetComponent<GUITexture>().enabled = false;
                #endregion
                isShowMenuInGame = false;
            }

            if (GUI.Button(new Rect(fLeft, fTopFirst + (fHeight + fSpace) * 2, fWidth, fHeight), "AUDIO") && !isWindowAudio)
            {
                isWindowAudio = true;
            }

            if (GUI.Button(new Rect(fLeft, fTopFirst + (fHeight + fSpace) * 3, fWidth, fHeight), "QUIT") && !isWindowAudio)
            {
                isWindowQuit = true;
            }

        }

        GUI.skin = skin;

        // The corner button only opens the menu; clicking it while the menu is showing does
        // nothing.
        if (GUI.Button(new Rect(Screen.width - 110, 10, 50, 50), _Menu, buttonMenu) && !isShowMenuInGame)
        {
            isShowMenuInGame = true;
        }

        if (isWindowQuit)
        {
            // The two windows use different ids, 0 and 1, so both can be drawn in the same frame.
            GUI.Window(0,new Rect(200,200,400,200),WindowQuit,string.Empty);
        }

        if (isWindowAudio)
        {
            GUI.Window(1, new Rect(Screen.width / 2 - 200, Screen.height / 2 - 100, 400, 200), WindowAudio, string.Empty);
        }
    }

    void WindowAudio(int id)
    {
        if (GUI.Button(new Rect(125, 50, 50, 50), "ON", buttonAudio))
        {
            // Sound is switched on and off by enabling the AudioListener on this object.
            gameObject.GetComponent<AudioListener>().enabled = true;
        }

        if (GUI.Button(new Rect(225, 50, 50, 50), "OFF", buttonAudio))
        {
            gameObject.GetComponent<AudioListener>().enabled = false;
        }

        if (GUI.Button(new Rect(100, 140, 100, 50), "OK"))
        {
            isWindowAudio = false;
            // OK also closes the whole menu unless the quit window is open; CANCEL below closes
            // only the audio window.
            if (!isWindowQuit)
            {
                GameObject.Find("delivery").GetComponent<GUITexture>().enabled = false;
                isShowMenuInGame = false;
            }
        }

        if (GUI.Button(new Rect(200, 140, 100, 50), "CANCEL"))
        {
            isWindowAudio = false;
        }
    }

    void WindowQuit(int id)
    {
        GUI.Label(new Rect(150, 50, 300, 100),"Are you quit game?");

        if (GUI.Button(new Rect(90, 140, 100, 50), "YES"))
        {
            isShowMenuInGame = false;
            // YES leaves the game by loading the "Menu" scene.
            Application.LoadLevel("Menu");
        }

        if (GUI.Button(new Rect(210, 140, 100, 50), "NO"))
        {
            isWindowQuit = false;
        }
    }

    /// <summary>
    /// Destroys the first object found with each tag, one after another, with delays of 1, 2, 3 and
    /// then 4 seconds.
    /// </summary>
    private IEnumerator DeleteObjectAll()
    {
        if (GameObject.FindGameObjectWithTag("particle"))
        {
            Destroy(GameObject.FindGameObjectWithTag("particle"));
        }
        yield return new WaitForSeconds(1);
        if (GameObject.FindGameObjectWithTag("system"))
        {
            Destroy(GameObject.FindGameObjectWithTag("system"));
        }
        yield return new WaitForSeconds(2);
        if (GameObject.FindGameObjectWithTag("MainCamera"))
        {
            Destroy(GameObject.FindGameObjectWithTag("MainCamera"));
        }
        yield return new WaitForSeconds(3);
        if (GameObject.FindGameObjectWithTag("Car"))
        {
            Destroy(GameObject.FindGameObjectWithTag("Car"));
        }
        yield return new WaitForSeconds(4);
    }
}
