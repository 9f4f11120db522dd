using UnityEngine;

public class Boom : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	void OnCollisionEnter(Collision col) {
		if(!GUIManager.ispaused&&!GUIManager.islosed){
			// Matches by object name, so spawned monsters must keep the names CreateMonster gives
			// them.
			if(col.gameObject.name=="zombie_big" || col.gameObject.name=="zombie_small"||col.gameObject.name=="zombie_bird"){
				Destroy(col.gameObject);
				Main_Control.scores+=100;
		}
		}
	}
}
