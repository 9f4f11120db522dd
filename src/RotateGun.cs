/*
 * When the trigger touches "walleft" or "wallright", sets Shoot.tyle on "Main Camera" to "left" or
 * "right", but only if the camera exists.
 */
using UnityEngine;

public class RotateGun : MonoBehaviour
{

	void OnTriggerEnter (Collider col)
	{
        if (col.gameObject.name == "walleft" && GameObject.Find("Main Camera"))
		{
            GameObject.Find("Main Camera").GetComponent<Shoot>().tyle = "left";
		}
        if (col.gameObject.name == "wallright" && GameObject.Find("Main Camera"))
		{
            GameObject.Find("Main Camera").GetComponent<Shoot>().tyle = "right";
		}
	}
}
