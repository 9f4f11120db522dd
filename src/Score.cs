using UnityEngine;

public class Score : MonoBehaviour
{
    private GameObject score;
    public int _iScore;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// This method is empty, so calling it changes no score.
    /// </summary>
    public void SetScore(int _Score)
    {
        
    }
}
