using UnityEngine;
using System.Collections;
public class AutoDestroyAudio : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        StartCoroutine(Wait1Seconds());         
	}
	IEnumerator Wait1Seconds()
	{
		// Waits half a second, not one, before destroying this object.
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}
}
