using UnityEngine;
using System.Collections;

public class Grenades : MonoBehaviour {
	public GameObject bigbang;
	public bool isGrenades;
	// Use this for initialization
	void Start () {
		// Tags the prefab itself, so every clone carries boom and is found by the cleanup in
		// BlastForTwoSeconds.
		bigbang.tag="boom";
		isGrenades=false;
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnMouseDown()
	{
		// The grenade count lives in the text-grenades label, which must hold an integer or
		// int.Parse throws.
		if(!GUIManager.ispaused&&int.Parse(GameObject.Find("text-grenades").GetComponent<GUIText>().text)>0&&!GUIManager.islosed){
			// Stops normal fire while a grenade is used.
			GameObject.Find("Main Camera").GetComponent<Shoot>().isShoot=false;
			if(gameObject.name=="grenades"){
				StartCoroutine(BlastForTwoSeconds());
				}
			Instantiate(bigbang,GameObject.Find("bom").transform.position,Quaternion.identity).name="boom";
			if(GameObject.Find("text-grenades")){
				GameObject.Find("text-grenades").GetComponent<GUIText>().text=(int.Parse(GameObject.Find("text-grenades").GetComponent<GUIText>().text)-1).ToString();
			}
			isGrenades=true;
		}else{isGrenades=true;	}
	}
	void OnMouseUp()
	{
		if(gameObject.name=="grenades")
		{
		isGrenades=false;
		}
	}
	/// <summary>
	/// Enables the bom collider for two seconds, then removes all boom objects.
	/// </summary>
	IEnumerator BlastForTwoSeconds(){
		GameObject.Find("bom").GetComponent<BoxCollider>().enabled=true;
		yield return new WaitForSeconds(2.0f);
		GameObject.Find("bom").GetComponent<BoxCollider>().enabled=false;
		GameObject[] boom= GameObject.FindGameObjectsWithTag("boom");
		foreach (GameObject b in boom) {
			Destroy(b);
		}
	}
}
