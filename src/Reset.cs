using UnityEngine;

public class Reset : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision col)
    {
        // This is true unless the game is both paused and lost.
        if (!GUIManager.ispaused || !GUIManager.islosed)
        {
            // Only the three monster names are removed; other objects are left alone.
            if (col.gameObject.name == "zombie_big" || col.gameObject.name == "zombie_small" || col.gameObject.name == "zombie_bird")
            {
                Destroy(col.gameObject);
            }
        }
    }
}
