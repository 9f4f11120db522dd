/*
 * Keeps a GUITexture centered on screen, offset by varrealx and varrealy, and posts an "Aiming"
 * notification through NotificationCenter when a touch begins on it.
 */
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
[UnityEngine.ExecuteInEditMode]
public class CrosshairController : MonoBehaviour
{
    public virtual void Update()
    {
        Rect rect = guiTexture.pixelInset;
        // pixelInset is a struct, so it is edited as a copy and assigned back; at 800 wide with
        // varrealx 16, x is 400 - 16 = 384.
        rect.x = Screen.width / 2 - this.varrealx;
        guiTexture.pixelInset = rect;
        rect = guiTexture.pixelInset;
        rect.y = Screen.height / 2 - this.varrealy;
        guiTexture.pixelInset = rect;
        for(int i = 0; i < Input.touchCount; i += 1)
        {
            Touch touch = Input.GetTouch(i);
            // Any touch that is not a new hit sets AimNot, so the last touch in the list decides
            // which texture shows.
            if((touch.phase == TouchPhase.Began) && guiTexture.HitTest(touch.position))
            {
                touchCount++;
                NotificationCenter.DefaultCenter().PostNotification(this, "Aiming");
                guiTexture.texture = this.AimTexture;
            }
            else
            {
                guiTexture.texture = this.AimNot;
            }
        }
    }
    
    public virtual void Main()
    {
    }
    
    public Texture2D AimTexture;

    public Texture2D AimNot;

    public float varrealx;

    public float varrealy;

    private int touchCount;
}
