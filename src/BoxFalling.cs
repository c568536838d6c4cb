/*
 * Ends the level after a hit on an "earth"-tagged object: a warning shows for two seconds, then
 * one second later gameplay freezes and the fail panel opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoxFalling : MonoBehaviour
{
    public GamePlayScript gps;

    public GameObject Warnig_text;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnCollisionEnter(Collision other)
    {
        if(other.gameObject.tag == "earth")
        {
            StartCoroutine("fall");
        }
    }

    IEnumerator fall()
    {

        Warnig_text.SetActive(true);
        yield return new WaitForSeconds(2f);
        Warnig_text.SetActive(false);

        yield return new WaitForSeconds(1f);

        // Freezing comes last because WaitForSeconds would never finish under a zero timeScale.
        Time.timeScale = 0f;
        gps.Hide_GamePlayPanal();
        gps.Show_LevelFailPanal();
    }
}
