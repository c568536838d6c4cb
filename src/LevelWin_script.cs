/*
 * Sits on the object whose collider meets tagged triggers and turns those contacts into level
 * outcomes through the GamePlayScript reference. Staying in a LevelWin trigger fills two parking
 * images until full, then WinDelay shows level complete; leaving WinHit resets the fill. FailHit
 * fails at once, water fails after a delay, and speed breakers flash a warning.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelWin_script : MonoBehaviour {
    public GameObject parkingTrggrt;
    public GameObject ParkingBar;
    public GameObject warning_text;
    public GameObject Hitted;

    public GamePlayScript gps;

    public Image InnerParking;
    public Image parking_p_image;
    /// <summary>
    /// Added on each OnTriggerStay call; 0.01 per step fills the bar in about 100 physics steps,
    /// around 2 seconds at the default 0.02 fixed timestep.
    /// </summary>
    private float speed = 0.01f;
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "LevelWin")
        {

            // The bar appears only while unfilled, so entering again after a full fill doesn't
            // show it.
            if (InnerParking.fillAmount < 1f)
            {

                ParkingBar.SetActive(true);
            }
        }
        else if(other.gameObject.tag == "FailHit")
        {
            gps.Show_LevelFailPanal();
            // Show_LevelFailPanal sets time scale to 0.0001; this line then replaces that with
            // 0.001.
            Time.timeScale = 0.001f;
        }
        else if (other.gameObject.tag == "speed_breaker")
        {
            StartCoroutine("warning");
        }
    }
    IEnumerator warning()
    {
        warning_text.SetActive(true);
        yield return new WaitForSeconds(3.5f);
        warning_text.SetActive(false);
    }
   

    void OnTriggerExit(Collider other)
    {

        if (other.gameObject.tag == "WinHit")
        {
            if (InnerParking.fillAmount > 0f)
            {
                InnerParking.fillAmount = 0f;
                parking_p_image.fillAmount = 0f;
             
                ParkingBar.SetActive(false);
            }
        }

        if(other.gameObject.tag == "water")
        {
            gps.Hide_GamePlayPanal();
            StartCoroutine("FailDelay");
        }

    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "LevelWin")
        {
            InnerParking.fillAmount += speed;
            parking_p_image.fillAmount += speed;

            // Image.fillAmount is clamped to 0..1, so the 0.01 steps end exactly at 1 and this
            // equality can hold.
            if (InnerParking.fillAmount == 1)
            {
                StartCoroutine("WinDelay");
            }
        }

	}

    IEnumerator WinDelay()
    {

        // These run before the yield, in the same step the bar fills; the panel follows 2 seconds
        // later.
        ParkingBar.SetActive(false);
        parkingTrggrt.SetActive(false);
        yield return new WaitForSeconds(2f);
        gps.Show_LevelCompletePanal();
        Time.timeScale = 0.001f;

    }

    IEnumerator FailDelay()
    {
        
        yield return new WaitForSeconds(1f);
        gps.Show_LevelFailPanal();
        Time.timeScale = 0.001f;

    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "water")
        {
           
            Hitted.SetActive(true);
            // A solid water collision shows the hit marker for 2 seconds before failing, while
            // leaving a water trigger takes the 1 second FailDelay path.
            StartCoroutine("LevelFailed");
        }
    }

    IEnumerator LevelFailed()
    {
          yield return new WaitForSeconds(2f);
        Hitted.SetActive(false);
        gps.Hide_GamePlayPanal();
        gps.Show_LevelFailPanal();
        
    }

}
