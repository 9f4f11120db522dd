/*
 * Runs each monster's life: Start plays a spawn sound and, for small zombies, the Run animation,
 * and Update switches small zombies to Attack_02 once past z -17.2. Collisions count bullet hits
 * and kill the monster on the twelfth, damage the player and drop a health pickup when it reaches
 * control_gun, and remove it at behind_wall.
 */
using UnityEngine;
using System.Collections;
public class PrileviaDietMucTieu : MonoBehaviour {
	private GameObject vu_no;
	private Vector3 vu_no_vec;
	private int healthOfMonster;
	public GameObject audioZombie;
	public GameObject audioBird;
	public GameObject bum;
	public GameObject bum1;
    public GameObject healthDrop, healthDrop_bird;
	//Sound
	public AudioClip hurt,monster1,monster2,bird_start,bird_die;

	void Start () {
		healthOfMonster=0;
		if(bum)
			bum.tag="bum";
		if(name=="zombie_small"&&!GetComponent<Animation>().IsPlaying("Run"))
		{
			GetComponent<Animation>().Play("Run");
			AudioSource.PlayClipAtPoint(monster1,transform.position);
		}
		if(name=="zombie_big"){
			AudioSource.PlayClipAtPoint(monster2,transform.position);
		}
		if(name=="zombie_bird")
		{
			AudioSource.PlayClipAtPoint(bird_start,transform.position);
		}
	}
	
	
	void Update () {
	    if(name=="zombie_small")
		{
			if(transform.position.z<-17.2)
			{
				GetComponent<Animation>().Play("Attack_02");
			}
		}
	}
	void OnCollisionEnter(Collision col)
	{
		// An object tagged metal or wall destroys whatever hits it and skips every check below.
		if(gameObject.tag=="metal" ||gameObject.tag=="wall")
		{
			Destroy(col.gameObject);
		}
		else
		{
		vu_no_vec=col.gameObject.transform.position;
		if(col.gameObject.name=="bullet" )
		{
			healthOfMonster++;
			// Only the exact twelfth hit triggers death and scoring; a thirteenth bullet during
			// the small zombie's one-second Die delay adds nothing.
			if(healthOfMonster==12){
				if(gameObject.tag=="monster"){
					if(gameObject.name=="zombie_small"||gameObject.name=="zombie_big"){
						if(gameObject.name=="zombie_small"&&!GetComponent<Animation>().IsPlaying("Die"))
						{
							GetComponent<Animation>().Play("Die");
							Destroy(gameObject,1.0f);
						}
						else
						{
							Destroy(gameObject);
						}
						Instantiate(audioZombie,gameObject.transform.position,Quaternion.identity);
						// The object is lifted 0.4 units and the bum effect is placed at that
						// raised point.
						Vector3 tam=new Vector3(gameObject.transform.position.x,gameObject.transform.position.y+0.4f,gameObject.transform.position.z);
						gameObject.transform.position=tam;
						GameObject n=Instantiate(bum,tam,Quaternion.identity) as GameObject;
						n.name="bum";
					}
					else if(gameObject.name=="zombie_bird")
					{
						AudioSource.PlayClipAtPoint(bird_die,transform.position);
						Instantiate(bum1,gameObject.transform.position,Quaternion.identity);
						Destroy(gameObject);
					}
				
					// Destroys the twelfth bullet itself, then awards 100 points.
					Destroy(col.gameObject);
					Main_Control.scores+=100;
				}
				
		}
			
		}
		if(col.gameObject.name=="control_gun"&&gameObject.tag=="monster")
		{
			AudioSource.PlayClipAtPoint(hurt,GameObject.Find("Main Camera").transform.position);
			Debug.Log("Ban vua bi tan cong");
			GameObject h;
            if (this.name == "zombie_bird")
                h = Instantiate(healthDrop_bird, healthDrop.transform.position, healthDrop.transform.rotation) as GameObject;
            else
                 h= Instantiate(healthDrop,healthDrop.transform.position,healthDrop.transform.rotation) as GameObject;
			h.name="HealthDrop";
			if(h)
				StartCoroutine(DisplayHealthDrop(h));
			// Main_Control's GetComponent reaches the Health on the same camera object, whose
			// SetHealth subtracts 10 from the shared static total.
			GameObject.Find("Main Camera").GetComponent<Main_Control>().GetComponent<Health>().SetHealth(10);
			Destroy(gameObject);
		}
		if(col.gameObject.name=="behind_wall")
		{
			Destroy(gameObject);
		}
	}
	}
	IEnumerator DisplayHealthDrop(GameObject healthDrop)
	{
		yield return new WaitForSeconds(1.0f);
		Destroy(healthDrop);
	}
	/// <summary>
	/// After 0.1 s removes fire_shoot_men and _TiengNguoiBiBan if present, then after another
	/// second destroys every object tagged bum.
	/// </summary>
	IEnumerator MyMethod() {        
		yield return new WaitForSeconds(0.1f);
		if(GameObject.Find("fire_shoot_men"))
			Destroy(GameObject.Find("fire_shoot_men"));
		if(GameObject.Find("_TiengNguoiBiBan"))
			Destroy(GameObject.Find("_TiengNguoiBiBan"));
		
		yield return new WaitForSeconds(1.0f);
		GameObject[] _bum= GameObject.FindGameObjectsWithTag("bum");
		foreach (GameObject b in _bum) {
			Destroy(b);
		}}
}
