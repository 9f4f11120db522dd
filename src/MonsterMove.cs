/*
 * On each physics step, moves every object tagged "monster" toward the object named "control_gun"
 * and turns it to face that object. Speed and animation depend on the monster's name. When the
 * game is paused or lost, it stops their animations instead.
 */
using UnityEngine;

public class MonsterMove : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{	
	}

	void FixedUpdate ()
	{
        if (!GUIManager.ispaused && !GUIManager.islosed)
        {
            GameObject[] monsters = GameObject.FindGameObjectsWithTag("monster");
            foreach (GameObject monster in monsters)
            {
                if (monster.name == "zombie_big")
                {
                    monster.animation["run"].speed = 1.5f;
                    // Lerp closes a fraction of the remaining gap each step, so monsters slow as
                    // they near the gun; with a 0.02 step, 0.25 * 0.02 moves them 0.5% of the
                    // distance.
                    monster.transform.position = Vector3.Lerp(monster.transform.position, GameObject.Find("control_gun").transform.position, 0.25f*Time.deltaTime);
                }
                else if (monster.name == "zombie_bird")
                {
                    monster.animation["fly"].speed = 3f;
                    // Birds close 0.34 of the gap per second instead of 0.25, so they arrive
                    // sooner.
                    monster.transform.position = Vector3.Lerp(monster.transform.position, GameObject.Find("control_gun").transform.position, 0.34f * Time.deltaTime);
                }
                else
                {
                    monster.transform.position = Vector3.Lerp(monster.transform.position, GameObject.Find("control_gun").transform.position, 0.25f * Time.deltaTime);
                }
                // Play is called only when the monster has an Animation component.
                if (monster.animation)
                {
                    monster.animation.Play();
                }
                monster.transform.LookAt(GameObject.Find("control_gun").transform);
            }
        }
        else
        {
            GameObject[] monsters = GameObject.FindGameObjectsWithTag("monster");
            foreach (GameObject monster in monsters)
            {
                monster.animation.Stop();
            }
        }
	}
}
