/*
 * Shows a gift box on alternating waves and turns a bullet hit into an extra grenade. space starts
 * at 2 and grows by 2 on each showing, so giftbox1 appears on waves 2, 4, 6 and giftbox2, only
 * while hidden, on waves 3, 5, 7.
 */
using UnityEngine;

public class GiftBox : MonoBehaviour {
	private bool isDisplay;
	private int space;
	public AudioClip generate_pickup;
	// Use this for initialization
	void Start () {
	isDisplay=false;
	space=2;
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.name=="giftbox1")
		{
			if(GameObject.Find("Main Camera").GetComponent<NextWave>()._INextWave==space){
			gameObject.GetComponent<Renderer>().enabled=true; //display
			gameObject.GetComponent<BoxCollider>().enabled=true;
			space=space+2;
			}
		}
		else if(gameObject.name=="giftbox2")
		{
			if(GameObject.Find("Main Camera")&&GameObject.Find("Main Camera").GetComponent<NextWave>()._INextWave==space+1)
			{
				if(!gameObject.GetComponent<BoxCollider>().enabled){
				gameObject.GetComponent<Renderer>().enabled=true; //display
				gameObject.GetComponent<BoxCollider>().enabled=true;
				space=space+2;
				}
			}
		}
	}
	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.name=="bullet")
		{
			// The grenade count lives only in the text-grenades label, which Grenades decrements,
			// so it is parsed, raised by one and written back.
			int quantityGrenades=int.Parse(GameObject.Find("text-grenades").GetComponent<GUIText>().text)+1;
			 if(GameObject.Find("text-grenades")){
				GameObject.Find("text-grenades").GetComponent<GUIText>().text=quantityGrenades.ToString();
			}
			AudioSource.PlayClipAtPoint(generate_pickup,GameObject.Find("Main Camera").transform.position);
			GetComponent<BoxCollider>().enabled=false;
			GetComponent<Renderer>().enabled=false; //Hide
		}
	}
}
