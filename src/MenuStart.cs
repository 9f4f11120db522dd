/*
 * Draws the start menu with Unity's immediate-mode GUI. Each frame, Update works out the button
 * sizes and column position from the current screen size and centres the "title" texture. OnGUI
 * then uses those fields to draw the PLAY, HELP, ABOUT and EXIT buttons. HELP and ABOUT only set
 * flags; while a flag is true, OnGUI draws that window, and its MAIN MENU button clears the flag
 * again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Start menu; the buttons are laid out in a column under the title, using the same formula as the
/// in-game menu.
/// </summary>
public class MenuStart : MonoBehaviour {

    /// <summary>
    /// Update writes these and OnGUI reads them. They stay zero from Start until the first Update,
    /// which Unity runs before that frame's OnGUI.
    /// </summary>
    private float fWidth, fHeight, fTopFirst, fLeft, fSpace;
    public GUISkin _SkinButton;
    private bool isWindowAudio;
    /// <summary>
    /// Only the window callbacks clear these two flags. While either is set, PLAY does not load the
    /// scene and neither window button opens anything.
    /// </summary>
    private bool isWindowHelp;
    private bool isWindowAbout;
    private bool isOnAudioAll, isOffAudioAll;
    private bool isOnBackgroundMusic, isOffBackgroundMusic;

    public Texture audioTexture;
    public Texture activeAllAudio;
    public Texture activeNen;

	void Start () {
        #region========button position==============
        fSpace = 10;
        fWidth = 0;
        fHeight = 0;
        fTopFirst = 0;
        fLeft = 0;
        #endregion

        #region========button cancel audio on menu==============
        isWindowAudio = false;
        #endregion
        #region========button cancel help on menu==============
        isWindowHelp = false;
        #endregion
        #region========button cancel about on menu==============
        isWindowAbout = false;
        #endregion
        #region========button audio==============
        isOnAudioAll = false;
        isOffAudioAll = false;
        #endregion
        #region========button setting audio==============
        isOnBackgroundMusic = false;
        isOffBackgroundMusic = false;
        #endregion
	}
	
	void Update () {
        #region========button position==============
        // Screen.width / 6 is integer division, so the remainder is dropped before the value is
        // stored as a float.
        fWidth = Screen.width / 6; fHeight = Screen.height / 10;
        // For 800x480: fWidth = 133, fHeight = 48, fTopFirst = 240 - 48 - 80 = 112, and fLeft =
        // 400 - 66 = 334.
        fTopFirst = Screen.height / 2 - fHeight - 80; fLeft = Screen.width / 2 - fWidth / 2;
        fSpace = 10;

        #region========Title.png==============
        // Centres the title texture horizontally and keeps its y position and size.
        GameObject.Find("title").GetComponent<GUITexture>().pixelInset = new Rect(Screen.width / 2 - GameObject.Find("title").GetComponent<GUITexture>().pixelInset.width / 2, GameObject.Find("title").GetComponent<GUITexture>().pixelInset.y, GameObject.Find("title").GetComponent<GUITexture>().pixelInset.width, GameObject.Find("title").GetComponent<GUITexture>().pixelInset.height);
        #endregion
        #endregion
	}

    void OnGUI()
    {
        GUI.skin = _SkinButton;

        // PLAY is placed one row below fTopFirst, leaving the first row empty.
        if (GUI.Button(new Rect(fLeft, fTopFirst + fHeight + fSpace, fWidth, fHeight), "PLAY"))
        {
            // The cache is cleared on every click, even when an open window blocks the scene load.
            Caching.CleanCache();
            if (!isWindowAudio && !isWindowHelp && !isWindowAbout)
            {
                Application.LoadLevel("zombie_city");
            }
        }

        // Each row sits at fTopFirst + (fHeight + fSpace) * n. For 800x480 the step is 58, so HELP
        // is at 228, ABOUT at 286 and EXIT at 344, and EXIT ends at 392.
        if (GUI.Button(new Rect(fLeft, fTopFirst + (fHeight + fSpace) * 2, fWidth, fHeight), "HELP"))
        {
            // Help opens only when no other window is showing.
            if (!isWindowHelp && !isWindowAbout)
            {
                isWindowHelp = true;
            }
        }

        if (GUI.Button(new Rect(fLeft, fTopFirst + (fHeight + fSpace) * 3, fWidth, fHeight), "ABOUT"))
        {
            // This is the same guard as for HELP, so at most one of the two windows is open at a
            // time.
            if (!isWindowHelp && !isWindowAbout)
            {
                isWindowAbout = true;
            }
        }

        // EXIT is not blocked by an open window. Application.Quit does nothing in the editor.
        if (GUI.Button(new Rect(fLeft, fTopFirst + (fHeight + fSpace) * 4, fWidth, fHeight), "EXIT"))
        {
            Application.Quit();
        }

        // GUI.Window must be called on every OnGUI pass for the window to stay visible, so it
        // disappears on the first pass after its flag is cleared.
        if (isWindowHelp)
        {
            // Window id 1 keeps it apart from any window with id 0.
            GUI.Window(1, new Rect(200, 120, 400, 300), windowHelp, string.Empty);
        }

        if (isWindowAbout)
        {
            GUI.Window(2, new Rect(200, 120, 400, 300), windowAbout, string.Empty);
        }
    }

    void windowAbout(int id)
    {
        // The value GUI.TextArea returns is discarded and the same fixed string is passed in each
        // pass, so any text the user types is lost on the next frame.
        GUI.TextArea(new Rect(50, 50, 300, 100), "Publisher: Sample Studio\nwebsite: samplestudio.example\ncontact: contact@samplestudio.example");
        if (GUI.Button(new Rect(150, 240, 100, 50), "MAIN MENU"))
        {
            isWindowAbout = false;
        }
    }

    void windowHelp(int id)
    {
        GUI.TextArea(new Rect(50, 50, 300, 100), "Hello!!\nYou can use to mouse for control the gun. Please click to screen then hold and drag.");
        // Clearing the flag closes the window and lets PLAY, HELP and ABOUT work again.
        if (GUI.Button(new Rect(150, 240, 100, 50), "MAIN MENU"))
        {
            isWindowHelp = false;
        }
    }

    private IEnumerator DeleteObjectAll()
    {
        if (GameObject.FindGameObjectWithTag("Car"))
        {
            Destroy(GameObject.FindGameObjectWithTag("Car"));
        }
        if (GameObject.FindGameObjectWithTag("system"))
        {
            Destroy(GameObject.FindGameObjectWithTag("system"));
        }
        if (GameObject.FindGameObjectWithTag("MainCamera"))
        {
            Destroy(GameObject.FindGameObjectWithTag("MainCamera"));
        }
        if (GameObject.FindGameObjectWithTag("particle"))
        {
            Destroy(GameObject.FindGameObjectWithTag("particle"));
        }

        yield return new WaitForSeconds(3);
    }
}
