/*
 * Builds the on-screen ammo display: Start reads the round count from the same object's Reload
 * component, lays out one screen rectangle per round, then clones the GUI bullet prefab per
 * rectangle and sets its pixelInset. The rectangles must exist before CreateAim, which walks their
 * array.
 */
using UnityEngine;
using System.Collections;

public class Bullet : MonoBehaviour {	
	
	public GameObject pre_Gui_Bullet;
	public GameObject[] gui_Bullet;
	public GameObject pre_Bullet;
	private GameObject[] g_Bullet;
	private int num_Bullet;
	private Rect[] arrayAim;
	// Use this for initialization
	void Start () 
    {
		num_Bullet=gameObject.GetComponent<Reload>().num_Bullet;
		arrayAim=new Rect[num_Bullet];
		gui_Bullet=new GameObject[num_Bullet];
		CreateAimPosition(num_Bullet);
		CreateAim();
	}
	void FixedUpdate()
	{
	}
	void CreateBullet()
	{
		for(int i=0;i<num_Bullet;++i){
			g_Bullet[i]=Instantiate(pre_Bullet,pre_Bullet.transform.position,pre_Bullet.transform.rotation) as GameObject;
			g_Bullet[i].name="g_Bullet"+i;
		}
	}
	public void CreateAimPosition(int number)
	{
		for(int i=0;i<number;i++)
		{
			// Rounds 0 to 14 form an upper row at y 1 and later rounds a lower row at y -29, each
			// 10 pixels apart; round 3 gets x -34, round 17 gets x -44.
			if(i<15)
				arrayAim[i]= new Rect(-64+10*i,1,10,30);
			else
				arrayAim[i]= new Rect(-64+10*(i-15),-29,10,30);    
		}
	}
	
	public void CreateAim(){
		for (int i = 0; i<arrayAim.Length; i++) {
			gui_Bullet[i]=Instantiate(pre_Gui_Bullet,pre_Gui_Bullet.transform.position,pre_Gui_Bullet.transform.rotation) as GameObject;
			gui_Bullet[i].name="gui_Bullet"+i.ToString();
			gui_Bullet[i].GetComponent<GUITexture>().pixelInset=arrayAim[i];
		}
	}
	IEnumerator CreateAimOneByOne()
	{
		for(int i=0;i<arrayAim.Length;i++){
		yield return new WaitForSeconds(0.01f);
		gui_Bullet[i]=Instantiate(pre_Gui_Bullet,pre_Gui_Bullet.transform.position,pre_Gui_Bullet.transform.rotation) as GameObject;
		gui_Bullet[i].name="gui_Bullet"+i.ToString();
		gui_Bullet[i].GetComponent<GUITexture>().pixelInset=arrayAim[i];
		}
	}
}
