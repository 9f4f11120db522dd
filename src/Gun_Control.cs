/*
 * Drive turns this object one degree around Y per call, left only while control_gun's yaw is above
 * 23 and right only while it is below 340.
 */
using UnityEngine;

public class Gun_Control : MonoBehaviour {
	// Use this for initialization
	void Start () {
	 	
	}

	void FixedUpdate()
	{
	}
	void Drive(bool left,bool right)
	{
		
		if(left)
		{
			if(GameObject.Find("control_gun").transform.eulerAngles.y >23)
				gameObject.transform.Rotate(0,-1,0);
			else gameObject.transform.Rotate(0,0,0);
		}
		if(right)
		{
			if(GameObject.Find("control_gun").transform.eulerAngles.y <340)
				gameObject.transform.Rotate(0,1,0);
			else gameObject.transform.Rotate(0,0,0);
		}
	}
	void Shoot()
	{

	}
}
