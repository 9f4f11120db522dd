using UnityEngine;

public class MenuEnd : MonoBehaviour {

    private bool showResult;
	void Start () {
        showResult = false;
	}
	
	// Update is called once per frame
	void Update () {

      
	}
     
    public GUISkin guiSkin; // put your GUISkin here in Inspector
     
    public Texture success; // put your Texture here for the button in Inspector
    
    public Texture failed; // put your Texture here for the another button in Inspector
    
	void OnGUI () {
		if (GUIManager.islosed) {
			GUI.skin = guiSkin;
			GUI.Window(0, new Rect(125, 90, 550, 300), FailedWindow, failed);
		}
	}
    /// <summary>
    /// Draws the content of the lose window; the buttons are placed relative to posButton, which is
    /// 110.
    /// </summary>
    private void FailedWindow(int id)
    {
        float posButton = 110;
        float top_Button = 240;

        float fWidthBtn = 100;
        float fHeightBtn = 50;
        float fSpace = 10;

        // The first button is 30 pixels wider than fWidthBtn and starts half that width past
        // posButton, at x = 110 + 65 = 175.
        if (GUI.Button(new Rect(posButton + ((fWidthBtn + 30) / 2), top_Button, fWidthBtn + 30, fHeightBtn), "TRY AGAIN"))
        {
            Application.LoadLevel("zombie_city");
        }

        // The second button starts at x = 110 + 220 + 60 - 65 = 325.
        if (GUI.Button(new Rect(posButton + (fWidthBtn + fSpace) * 2  + 60 - ((fWidthBtn + 30) / 2), top_Button, fWidthBtn, fHeightBtn), "MAIN MENU"))
        {
            Application.LoadLevel("Menu");
        }
    }
}
