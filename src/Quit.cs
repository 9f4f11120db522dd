/*
 * A click on this object sets isQuit, and Main_Control then quits the application.
 */
using UnityEngine;

public class Quit : MonoBehaviour
{

	void OnMouseDown ()
	{
		GameObject.Find("Main Camera").GetComponent<Main_Control>().isQuit = true;
	}

	void DestroyALL ()
	{
	}
}
