/*
 * A click on this object sets isPause, and Main_Control then opens the pause menu.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{

	void OnMouseDown ()
	{
		GameObject.Find("Main Camera").GetComponent<Main_Control>().isPause=true;
	}
}
