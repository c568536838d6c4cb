/*
 * Runs the main menu: button handlers switch between the menu, truck selection and level selection
 * panels, and most switches also show an interstitial or in-house ad. State is shared through
 * PlayerPrefs keys: Level_No and Levels_Unlockd decide which level buttons Start opens, Level_N
 * flags from rewarded videos open more in Update, and score pays for trucks 2 and 3, whose truck2
 * and truck3 flags Update reads. The static counter picks the displayed truck. Update redraws that
 * choice, the score and the unlocks every frame, so the handlers only change state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.SceneManagement;


public class MenuScript : MonoBehaviour {



	public GameObject menu_panal;
	public GameObject level_panal;
	public GameObject truck_Selection;
   
    public GameObject loading_panal;
    public GameObject insufficent_box;
    public GameObject boxAlert;
     
    public GameObject Truck1;
    public GameObject Truck2;
    public GameObject Truck3;
    public GameObject nextBtn;
    public GameObject PrevBtn;
    public GameObject NextBtn;
    public Text score;

    public GameObject exitPanal;

    public GameObject[] LevelsArray;
    public GameObject[] LockImages;

    public GameObject Ad_Panal;
    public GameObject ad_1;
    public GameObject ad_2;
    public GameObject ad_exitBtn;
    public GameObject Ad_banner;

    /// <summary>
    /// Alternates between 1 and 2 so that successive ShowAd calls switch between ad_1 and ad_2.
    /// </summary>
    int adno = 1;
    int temp = 1;

    /// <summary>
    /// Static, so the chosen truck survives scene reloads within a run; Update handles only the
    /// values 1 to 3.
    /// </summary>
    public static int counter = 1;

	void Start () {
		Debug.Log("Level_NO"+PlayerPrefs.GetInt("Level_No"));
		Time.timeScale = 1f;
        
        // Raises Levels_Unlockd to the last chosen level number, e.g. Level_No 4 with
        // Levels_Unlockd 3 stores 4.
        if (PlayerPrefs.GetInt("Level_No") >= PlayerPrefs.GetInt("Levels_Unlockd"))
        {
            PlayerPrefs.SetInt("Levels_Unlockd", PlayerPrefs.GetInt("Level_No"));

        }
        else if (PlayerPrefs.GetInt("Level_No") <= PlayerPrefs.GetInt("Levels_Unlockd"))
        {
            PlayerPrefs.SetInt("Levels_Unlockd", PlayerPrefs.GetInt("Levels_Unlockd"));
        }

        // A button opens while its index is below Levels_Unlockd, so a value of 4 opens indices 0
        // to 3. Unset keys read as 0, so nothing opens here on a first run. Both arrays need at
        // least ten entries.
        for (int i = 0; i <= 9; i++)
        {
            
            if (PlayerPrefs.GetInt("Levels_Unlockd") > i)
            {
                LevelsArray[i].GetComponent<Button>().interactable = true;
                LockImages[i].SetActive(false);
            }
        }

        // When BackToMenu is 1, the in-house ad panel and banner object open as soon as the menu
        // appears.
        if (PlayerPrefs.GetInt("BackToMenu") == 1)
        {
            Ad_Panal.SetActive(true);
            Ad_banner.SetActive(true);
        }

        AdsManager.instance.HideBanner();
    }
    

    void Update()
    {

        // Refreshed every frame, so a purchase in buy_clicked shows at once.
        score.text = ""+ PlayerPrefs.GetInt("score");

        // Escape opens the exit confirmation; yes quits and no closes it.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            exitPanal.SetActive(true);
            AdsManager.instance.ShowInterstitial();

        }



        // Shows only the truck matching counter. nextBtn and PrevBtn are disabled at the ends 1
        // and 3, and NextBtn opens truck 2 or 3 only once it is bought. A counter outside 1 to 3
        // matches no branch and leaves everything as it was.
        if (counter == 1)
        {
            Truck1.SetActive(true);
            Truck2.SetActive(false);
            Truck3.SetActive(false);
            nextBtn.GetComponent<Button>().interactable = true;
            PrevBtn.GetComponent<Button>().interactable = false;
            NextBtn.GetComponent<Button>().interactable = true;
        }

        else if (counter == 2)
        {
            Truck1.SetActive(false);
            Truck2.SetActive(true);
            Truck3.SetActive(false);
            nextBtn.GetComponent<Button>().interactable = true;
            PrevBtn.GetComponent<Button>().interactable = true;

            if(PlayerPrefs.GetInt("truck2") == 1)
            {
                NextBtn.GetComponent<Button>().interactable = true;
                // GameObject.Find returns only active objects, so after hiding, later frames get
                // null and the checks skip the call.
                GameObject priceBox = GameObject.Find("Truck2PriceBox");
                if (priceBox != null) priceBox.SetActive(false);
                GameObject buyBtn = GameObject.Find("buyBtn2");
                if (buyBtn != null) buyBtn.SetActive(false);
            }
            else
            {
                NextBtn.GetComponent<Button>().interactable = false;
            }
            
        }

        else if(counter == 3)
        {
            Truck1.SetActive(false);
            Truck2.SetActive(false);
            Truck3.SetActive(true);
            nextBtn.GetComponent<Button>().interactable = false;
            PrevBtn.GetComponent<Button>().interactable = true;

            if (PlayerPrefs.GetInt("truck3") == 1)
            {
                NextBtn.GetComponent<Button>().interactable = true;
                GameObject priceBox = GameObject.Find("Truck3PriceBox");
                if (priceBox != null) priceBox.SetActive(false);
                GameObject buyBtn = GameObject.Find("buyBtn3");
                if (buyBtn != null) buyBtn.SetActive(false);
            }
            else
            {
                NextBtn.GetComponent<Button>().interactable = false;
            }
            

        }



        // Per-level flags written by LevelUnlock_watchVideo; Level_N maps to index N-1, e.g.
        // Level_2 opens LevelsArray[1]. Checking every frame opens the button without a reload.
        if (PlayerPrefs.GetInt("Level_2") == 1)
        {
            LevelsArray[1].GetComponent<Button>().interactable = true;
            LockImages[1].SetActive(false);
        }

        if (PlayerPrefs.GetInt("Level_3") == 1)
        {
            LevelsArray[2].GetComponent<Button>().interactable = true;
            LockImages[2].SetActive(false);
        }

        if (PlayerPrefs.GetInt("Level_4") == 1)
        {
            LevelsArray[3].GetComponent<Button>().interactable = true;
            LockImages[3].SetActive(false);
        }

        if (PlayerPrefs.GetInt("Level_5") == 1)
        {
            LevelsArray[4].GetComponent<Button>().interactable = true;
            LockImages[4].SetActive(false);
        }

        if (PlayerPrefs.GetInt("Level_6") == 1)
        {
            LevelsArray[5].GetComponent<Button>().interactable = true;
            LockImages[5].SetActive(false);
        }

        if (PlayerPrefs.GetInt("Level_7") == 1)
        {
            LevelsArray[6].GetComponent<Button>().interactable = true;
            LockImages[6].SetActive(false);
        }

        if (PlayerPrefs.GetInt("Level_8") == 1)
        {
            LevelsArray[7].GetComponent<Button>().interactable = true;
            LockImages[7].SetActive(false);
        }

        if (PlayerPrefs.GetInt("Level_9") == 1)
        {
            LevelsArray[8].GetComponent<Button>().interactable = true;
            LockImages[8].SetActive(false);
        }

        if (PlayerPrefs.GetInt("Level_10") == 1)
        {
            LevelsArray[9].GetComponent<Button>().interactable = true;
            LockImages[9].SetActive(false);
        }
    }

    public void yes()
    {
        Application.Quit(); // exit the game

    }

    public void no()
    {
        exitPanal.SetActive(false); // close the panel
    }


    public void play_btn()
    {
		menu_panal.SetActive(false);
		level_panal.SetActive(false);
		truck_Selection.SetActive (true);
        AdsManager.instance.ShowInterstitial();
    }

    /// <summary>
    /// Waits 0.2 seconds of scaled time before showing the in-house ad panel.
    /// </summary>
    IEnumerator call_ad()
    {
        yield return new WaitForSeconds(0.2f);
        ShowAd();
    }

    

    void ShowAd()
    {
        Ad_Panal.SetActive(true);
        if(adno==1)
        {
            ad_1.SetActive(true);
            ad_2.SetActive(false);
            adno = 2;
        }
        else if(adno==2)
        {
            ad_1.SetActive(false);
            ad_2.SetActive(true);
            adno = 1;
        }
    }

    /// <summary>
    /// Moves on from truck selection to level selection, with the in-house ad opening shortly
    /// after.
    /// </summary>
    public void next_btn()
	{
		menu_panal.SetActive(false);
		level_panal.SetActive (true);
        truck_Selection.SetActive(false);
        StartCoroutine("call_ad");
    }

    public void more_apps()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
    }

    public void ad1_clicked()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gameone");
    }

    public void ad2_clicked()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Publisher");
    }

    public void ad1()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gameone");
    }
    public void ad2()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.gametwo");
    }

    public void RateUs()
    {
        Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.gamethree");
    }

    public void back_from_truckSelection()
    {
        menu_panal.SetActive(true);
        truck_Selection.SetActive(false);
        level_panal.SetActive(false);
        AdsManager.instance.ShowInterstitial();
    }

	/// <summary>
	/// Same panel switch as play_btn, returning from level selection to truck selection.
	/// </summary>
	public void back()
	{
		menu_panal.SetActive(false);
		level_panal.SetActive(false);
		truck_Selection.SetActive (true);
        AdsManager.instance.ShowInterstitial();
    }

	/// <summary>
	/// Start reads the stored Level_No on the next menu load to raise Levels_Unlockd.
	/// </summary>
	public void Level_Btns(int level_no)
	{
		PlayerPrefs.SetInt ("Level_No", level_no);


		loading_panal.SetActive (true);

		Application.LoadLevel ("GamePlay");
	}


    /// <summary>
    /// No bound check here; counter stays within 1 to 3 only because Update disables the buttons at
    /// the ends.
    /// </summary>
    public void next_truck()
    {
        counter = counter + 1;
    }

    public void prev_truck()
    {
        counter = counter - 1;
    }

    /// <summary>
    /// Truck 2 costs 10000 and truck 3 costs 15000 from score, e.g. 12000 buying truck 2 leaves
    /// 2000. With counter 1, nothing happens, and a short balance opens insufficent_box instead.
    /// </summary>
    public void buy_clicked()
    {
        if(counter == 2)
        {
            if(PlayerPrefs.GetInt("score") >= 10000)
            {
                PlayerPrefs.SetInt("score", (PlayerPrefs.GetInt("score") - 10000));
                PlayerPrefs.Save();
                PlayerPrefs.SetInt("truck2", 1);
            }
            else
            {
                insufficent_box.SetActive(true);
            }
               
        }
        
        else if(counter == 3)
        {
            if (PlayerPrefs.GetInt("score") >= 15000)
            {
                PlayerPrefs.SetInt("score", (PlayerPrefs.GetInt("score") - 15000));
                PlayerPrefs.Save();
                PlayerPrefs.SetInt("truck3", 1);
            }
            else
            {
                insufficent_box.SetActive(true);
            }
        }
    }

    public void exit()
    {
        insufficent_box.SetActive(false);
    }


    /// <summary>
    /// The reward itself is handled inside AdsManager.
    /// </summary>
    public void watchVideoRewarded()
    {
        AdsManager.instance.ShowRewardedAd_100points();
    }

    public void LevelUnlock_watchVideo(int Level_no)
    {
        // A video watched to the end sets Level_N, and Update then opens that level's button.
        AdsManager.instance.ShowRewardedAd(result =>
        {
            if (result == ShowResult.Finished)
                PlayerPrefs.SetInt("Level_" + Level_no, 1);
        });
    }
	
	/// <summary>
	/// Opens the exit confirmation, and after 0.2 seconds the in-house ad panel opens over it.
	/// </summary>
	public void exit_btn()
	{
        exitPanal.SetActive(true);
        StartCoroutine("call_ad");
    }
	
    /// <summary>
    /// Closes the ad panel opened by ShowAd or by Start.
    /// </summary>
    public void adExit_Btn()
    {
        Ad_Panal.SetActive(false);
    }

    public void privacy_policy()
    {
        Application.OpenURL("https://sites.google.com/view/sample-dev-policy");
    }


 






}
