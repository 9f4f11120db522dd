using UnityEngine;

/// <summary>
/// The player's gun, on "Main Camera": while mouse button 0 is held, the horizontal drag turns
/// "control_gun" and bullets are fired from it.
/// </summary>
public class Shoot : MonoBehaviour {
	public GameObject bullet;
	// Grenades clears it for a grenade press; releasing the mouse button sets it again.
	public bool isShoot=true;
	// Set by RotateGun to the side wall the gun last touched: "left" or "right".
	public string tyle="";
	private float lastX;
	private float nextShot;

	void Update () {
		if(Input.GetMouseButtonUp(0)){
			isShoot=true;
		}
		if(!Input.GetMouseButton(0)||!isShoot||GUIManager.ispaused||GUIManager.islosed){
			return;
		}
		GameObject gun=GameObject.Find("control_gun");
		float x=Input.mousePosition.x;
		if(!Input.GetMouseButtonDown(0)){
			// A fifth of a degree a pixel; the gun turns no further toward the wall it touches.
			float turn=(x-lastX)*0.2f;
			if((turn<0&&tyle=="left")||(turn>0&&tyle=="right")){
				turn=0;
			}else if(turn!=0){
				tyle="";
			}
			gun.transform.Rotate(0,turn,0);
		}
		lastX=x;
		Reload reload=gun.GetComponent<Reload>();
		// One bullet every 0.1 s while the clip holds any; Reload refills an empty clip.
		if(Time.time>=nextShot&&reload.num_Bullet>0){
			nextShot=Time.time+0.1f;
			GameObject g=Instantiate(bullet,gun.transform.position,gun.transform.rotation*bullet.transform.rotation) as GameObject;
			g.name="bullet";
			reload.num_Bullet--;
			reload.DestroyOneBullet(reload.num_Bullet);
		}
	}
}
