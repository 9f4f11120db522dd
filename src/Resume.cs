/*
 * A click on this object sets isResume, and Main_Control then closes the menu and unpauses.
 */
using UnityEngine;

public class Resume : MonoBehaviour
{

	void OnMouseDown ()
	{
		GameObject.Find("Main Camera").GetComponent<Main_Control>().isResume=true;
	}
}
