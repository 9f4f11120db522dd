/*
 * Spawns monsters in repeating rounds: FixedUpdate starts the CreateZombie coroutine only while
 * the game is neither paused nor lost and no round is running, and isCreating keeps a second round
 * from overlapping. Each spawn calls LoadPosition to pick a point among the objects tagged
 * position, found once at Start, then clones the prefab there keeping the prefab's own height and
 * rotation.
 */
using UnityEngine;
using System.Collections;

public class CreateMonster : MonoBehaviour {
	public GameObject zombie_big;
	public GameObject zombie_small;
	public GameObject zombie_bird;
	private Vector3 positionZG;
	private Vector3 positionZL;
	private Vector3 positionZD;
	private GameObject[] position;
	private float f_x,f_z;
	Quaternion rotate;
	private int nextWave;
	private int currentPosition;
	private int bird1;
	private int bird2;
	private bool isCreating;
	// Use this for initialization
	void Start () {
		position = GameObject.FindGameObjectsWithTag("position");
	}
	void FixedUpdate()
	{
		if(GUIManager.ispaused==false&&GUIManager.islosed==false&&!isCreating){
			isCreating=true;
			StartCoroutine(CreateZombie());
		}
	}
	/// <summary>
	/// Tries one of each kind at 2, 5 and 9 seconds after start (2, 2+3, 5+4), each only while
	/// fewer than 5 monsters exist; the next round starts when this one ends.
	/// </summary>
	IEnumerator CreateZombie()
	{
		yield return new WaitForSeconds(2.0f);
		if(CheckSumZombie()<5)
			CreateZombieBig();
		yield return new WaitForSeconds(3.0f);
		if(CheckSumZombie()<5)
			CreateZombieSmall();
		yield return new WaitForSeconds(4.0f);
		if(CheckSumZombie()<5)
			CreateZombieBird();
		isCreating=false;
	}
	/// <summary>
	/// The cap of 5 counts every object tagged monster in the scene, not only the ones made here.
	/// </summary>
	int CheckSumZombie()
	{
		return GameObject.FindGameObjectsWithTag("monster").Length;
	}
	void LoadPosition(string type)
	{
		if(type=="bird")
		{
			for(int i=0;i<position.Length;i++)
			{
				if(position[i].name=="Posision_bird1")
				{
					currentPosition=i;
				}
			}
		}
		else
			currentPosition=Random.Range(0,9);
		
		// f_x and f_z hand the chosen point to the Create methods, which must call LoadPosition
		// before reading them.
		f_x=position[currentPosition].transform.position.x;
		f_z=position[currentPosition].transform.position.z;
	}
	void UpdateRotate()
	{
	}
	void CreateZombieBig()
	{
		LoadPosition("zombie");
		positionZG=new Vector3(f_x,zombie_big.transform.position.y,f_z);
		GameObject g=Instantiate(zombie_big,positionZG,zombie_big.transform.rotation) as GameObject;
		// Boom and PrileviaDietMucTieu tell monster kinds apart by this name.
		g.name="zombie_big";
	}
	void CreateZombieSmall()
	{
		LoadPosition("zombie");
		positionZL=new Vector3(f_x,zombie_small.transform.position.y,f_z);
		 GameObject g=Instantiate(zombie_small,positionZL,zombie_small.transform.rotation) as GameObject;
		g.name="zombie_small";
	}
	void CreateZombieBird()
	{
		LoadPosition("bird");
		positionZD=new Vector3(f_x,zombie_bird.transform.position.y,f_z);
		GameObject g=Instantiate(zombie_bird,positionZD,zombie_bird.transform.rotation) as GameObject;
		g.name="zombie_bird";
	
	}
}
