/*
 * Refills the bullet count to 30 on each physics step in which it has reached zero and the game is
 * not paused, then rebuilds the aim display through the Bullet component. DestroyOneBullet removes
 * the GUI bullet at the given index of Bullet.gui_Bullet, looked up by name.
 */
using UnityEngine;

public class Reload : MonoBehaviour {
	public int num_Bullet;
	public GameObject bullet;

	private bool isDestroy;

	void Start()
	{
		num_Bullet = 30;
		isDestroy = false;
	}

	void FixedUpdate()
	{
		AutoReloading();
	}

    void AutoReloading()
    {
        if (!GUIManager.ispaused)
        {
            if (num_Bullet <= 0)
            {
                isDestroy = true;
                num_Bullet = 30;
                this.gameObject.GetComponent<Bullet>().CreateAimPosition(num_Bullet);
                this.gameObject.GetComponent<Bullet>().CreateAim();
            }
        }
    }

    void OnMouseDown()
    {

    }

	void DestroyBullet()
	{
		if (GameObject.Find("bullet")){
			Destroy(GameObject.Find("bullet"));
		}
	}

    public void DestroyOneBullet(int pos)
    {
        if (GameObject.Find(this.gameObject.GetComponent<Bullet>().gui_Bullet[pos].name))
        {
            Destroy(GameObject.Find(this.gameObject.GetComponent<Bullet>().gui_Bullet[pos].name));
        }
    }
}
