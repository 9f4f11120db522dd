using UnityEngine;
using System.Collections;
public class AutoDestroyAudio : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        StartCoroutine(DestroyAfterHalfSecond());         
	}
	IEnumerator DestroyAfterHalfSecond()
	{
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}
}
