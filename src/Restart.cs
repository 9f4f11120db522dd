/*
 * A click on this object sets isRestart, and Main_Control then reloads the scene.
 */
using UnityEngine;

public class Restart : MonoBehaviour
{
	void OnMouseDown ()
	{	
			GameObject.Find("Main Camera").GetComponent<Main_Control>().isRestart = true;
	}
}
