/*
 * Moves a fired bullet along its local down axis at 50 units per second and, on hitting anything
 * tagged metal, dirt or monster, spawns the matching effect at its position and destroys itself;
 * other contacts leave it flying.
 */
using UnityEngine;

public class DanMove : MonoBehaviour {
	public GameObject particle_metal,particle_dirt,bloodSplash,gun;
	// Use this for initialization
	void Start () {
	
	}
	void FixedUpdate()
	{
		if(gameObject)
		{
			transform.Translate (Vector3.down*Time.deltaTime*50);
		}
	}
	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag=="metal")
		{
			Instantiate(particle_metal,gameObject.transform.position,Quaternion.identity);
			Destroy(gameObject);
		}
		else if(col.gameObject.tag=="dirt")
		{
            Instantiate(particle_dirt, gameObject.transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
		if(col.gameObject.tag=="monster"){
			
            Instantiate(bloodSplash, gameObject.transform.position, Quaternion.identity);

			Destroy(gameObject);
		}
	}
}
