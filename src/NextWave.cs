/*
 * Keeps the current wave number and shows "Next Wave N" in the "wave" GUIText, which fades out
 * over time. When the shared score passes the wave's threshold, the wave advances, a particle
 * effect is spawned and the "reset" collider is switched on briefly. Main_Control reads _INextWave
 * as the level to save.
 */
using UnityEngine;
using System.Collections;

public class NextWave : MonoBehaviour
{
    #region========NextWave==============
    private GameObject _NextWave;
    public string _SNextWave;
    public int _INextWave;
    public int spaceLevel;
    #endregion

    public GameObject particle;
    #region========Color==============
    private float _ColorA;
    public Color _Color;
    #endregion
    
    void Start()
    {
        #region========Color==============
        // Score step per wave, used in the threshold below.
        spaceLevel = 1000;

        #endregion

        _NextWave = GameObject.Find("wave");

        _Color = new Color();
        // Color channels range from 0 to 1.
        _Color.r = 194/255f;_Color.a = 1;
        _NextWave.GetComponent<GUIText>().color = _Color;

        _SNextWave = "Next Wave";
        _INextWave = 1;
        _NextWave.GetComponent<GUIText>().text = _SNextWave + " " +_INextWave.ToString();
    }

    void Update()
    {
        #region========Color==============
        // Alpha drops by 1/255 every frame, so the label fades out over 255 frames.
        _Color.a -= 1/255f; 
        _NextWave.GetComponent<GUIText>().color = _Color;
        #endregion

        // The threshold is wave*1000 + (wave-1)*200, giving 1000, 2200, 3400 and so on; a score
        // that jumps past several thresholds starts one wave a frame.
        if (Main_Control.scores >= _INextWave * spaceLevel+(_INextWave-1)*200)
        {
            GameObject obj = Instantiate(particle, particle.transform.position, particle.transform.rotation) as GameObject;
            obj.name = "particle";
            StartCoroutine(ClearMonstersAndParticle());
            _INextWave = _INextWave + 1;
            _NextWave.GetComponent<GUIText>().text = _SNextWave + " " + _INextWave.ToString();
            // Resetting alpha shows the new wave label at full opacity, and it then fades again.
            _Color.a = 1; 
        }
    }

    private IEnumerator ClearMonstersAndParticle()
    {
        // The collider on "reset" is on for only 0.1 seconds, so it can collide only during that
        // short window.
        GameObject.Find("reset").GetComponent<BoxCollider>().enabled = true;
        yield return new WaitForSeconds(.1f);
        GameObject.Find("reset").GetComponent<BoxCollider>().enabled = false;
        // After about two seconds, one object named "particle" is destroyed, matching the name set
        // when it was spawned.
        yield return new WaitForSeconds(2);
        if (GameObject.Find("particle"))
        {
            Destroy(GameObject.Find("particle"));
        }
    }
}
