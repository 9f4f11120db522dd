using UnityEngine;

public class Health : MonoBehaviour {
	/// <summary>
	/// Static, so all instances share one value, reset to 100 by each Start.
	/// </summary>
	public static int _Health;
	// Use this for initialization
	void Start () {
		_Health=100;
	}
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Subtracts the value with no lower bound here.
	/// </summary>
	public void SetHealth(int _Value) {
		_Health-=_Value;
	}
}
