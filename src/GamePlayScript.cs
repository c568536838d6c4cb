using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms.Impl;

public class GamePlayScript : MonoBehaviour
{
    public GameObject LevelCompletePanal;//gameobject level complete panel refrence
    public GameObject LevelFailPanal;// gameobject level fail panel refrence
    public GameObject LevelPausedPanal;// gameobject level pause panel refrence
    public GameObject RatePanal;// gameobject rate us panel refrence

    public GameObject ObjectivePanal;// gameobject objective panel refrence
    public GameObject GamePlayPanal;//gameobject gameplay panel refrence


    public GameObject loading;//loading screen

    public GameObject FirstCam;// cam 1
    public GameObject SecondCam;//cam 2
    public Text objective;
    public GameObject map;

    private string objectiveText;



    public GameObject Player_Truck;// serrence of player truck

    public GameObject[] Truck_Position;// array of positions for truck



    public GameObject[] Levels; //game object array of levels



    public Text txt;

    private float time;
    private int nextCam = 2;

    public GameObject Ad_Panal;
    public GameObject ad_1;
    public GameObject ad_2;
    public GameObject ad_exitBtn;

    private int adno = 1;
    // Use this for initialization
    void Start()
    {
        if (MenuScript.counter == 1)
        {
            GameObject.Find("main_jeep").transform.GetChild(0).gameObject.SetActive(true);
        }
        else if (MenuScript.counter == 2)
        {
            GameObject.Find("main_jeep").transform.GetChild(1).gameObject.SetActive(true);
        }
        else if (MenuScript.counter == 3)
        {
            GameObject.Find("main_jeep").transform.GetChild(2).gameObject.SetActive(true);
        }



        GameObject.Find("Horn").GetComponent<AudioSource>().enabled = false;



        Debug.Log("Level_NO ======" + PlayerPrefs.GetInt("Level_No"));
        if (PlayerPrefs.GetInt("Level_No") == 1)
        {
            Levels[1].SetActive(true);
            objectiveText = "Very Challenging Path!\n Drive Jeep care fully";// showing objective


            Player_Truck.transform.position = Truck_Position[1].transform.position;// setting postion of truck
            Player_Truck.transform.rotation = Truck_Position[1].transform.rotation;// setting rotation of truck

        }
        else if (PlayerPrefs.GetInt("Level_No") == 2)
        {
            Levels[2].SetActive(true);
            objectiveText = "Take Jeep to the next \n destination and drive with care"; // showing objective


            Player_Truck.transform.position = Truck_Position[2].transform.position;// setting postion of truck
            Player_Truck.transform.rotation = Truck_Position[2].transform.rotation;// setting rotation of truck
        }
        else if (PlayerPrefs.GetInt("Level_No") == 3)
        {
            Levels[3].SetActive(true);
            objectiveText = "Drive Jeep care fully!take \n it to the next desination";// showing objective


            Player_Truck.transform.position = Truck_Position[3].transform.position;// setting postion of truck
            Player_Truck.transform.rotation = Truck_Position[3].transform.rotation;// setting rotation of truck
        }
        else if (PlayerPrefs.GetInt("Level_No") == 4)
        {
            Levels[4].SetActive(true);
            objectiveText = "Be aware of speed breakers! \n Drive care fully and go to \n next Hill point."; //showing objective


            Player_Truck.transform.position = Truck_Position[4].transform.position;// setting postion of truck
            Player_Truck.transform.rotation = Truck_Position[4].transform.rotation;// setting rotation of truck
        }
        else if (PlayerPrefs.GetInt("Level_No") == 5)
        {
            Levels[5].SetActive(true);
            objectiveText = "Very Challenging Path! \n Alot of Speed breakers Dont let \n to fall down your jeep."; // showing objective


            Player_Truck.transform.position = Truck_Position[5].transform.position; // setting postion of truck
            Player_Truck.transform.rotation = Truck_Position[5].transform.rotation; // setting rotation of truck
        }
        else if (PlayerPrefs.GetInt("Level_No") == 6)
        {
            Levels[6].SetActive(true);
            objectiveText = "Drive to next destination and \n be aware of speed breakers"; // showing objective


            Player_Truck.transform.position = Truck_Position[6].transform.position;// setting postion of truck
            Player_Truck.transform.rotation = Truck_Position[6].transform.rotation;// setting rotation of truck

        }
        else if (PlayerPrefs.GetInt("Level_No") == 7)
        {
            Levels[7].SetActive(true);
            objectiveText = "Drive Jepp care fully!take \n it to the next basecamp"; // showing objective


            Player_Truck.transform.position = Truck_Position[7].transform.position;// setting postion of truck
            Player_Truck.transform.rotation = Truck_Position[7].transform.rotation;// setting rotation of truck

        }
        else if (PlayerPrefs.GetInt("Level_No") == 8)
        {
            Levels[8].SetActive(true);
            objectiveText = "Very Challenging Path! \n Alot of Speed breakers Dont let \n to fall down your Jeep."; //showing objective


            Player_Truck.transform.position = Truck_Position[8].transform.position;// setting postion of truck
            Player_Truck.transform.rotation = Truck_Position[8].transform.rotation; // setting rotation of truck
        }
        else if (PlayerPrefs.GetInt("Level_No") == 9)
        {
            Levels[9].SetActive(true);
            objectiveText = "Drive to next basecamp and \n be aware of speed breakers";// showing objective

            Player_Truck.transform.position = Truck_Position[9].transform.position; // setting postion of truck
            Player_Truck.transform.rotation = Truck_Position[9].transform.rotation;// setting rotation of truck

        }
        else if (PlayerPrefs.GetInt("Level_No") == 10)
        {
            Levels[10].SetActive(true);
            objectiveText = "Very Challenging Path! \n Alot of Speed breakers Dont let \n to fall down your Jeep."; // showing objective


            Player_Truck.transform.position = Truck_Position[10].transform.position;// setting postion of truck
            Player_Truck.transform.rotation = Truck_Position[10].transform.rotation;// setting rotation of truck
        }







        objective.text = objectiveText; // printing objective on UI


        Time.timeScale = 1f; // time in unity for physics calculations

        StartCoroutine("Delay"); // start delay coroutine


        if (PlayerPrefs.GetInt("Level_No") == 1)
        {
            time = 110f;
        }
        else if (PlayerPrefs.GetInt("Level_No") == 2)
        {
            time = 180f;
        }
        else if (PlayerPrefs.GetInt("Level_No") == 3)
        {
            time = 200f;
        }
        else if (PlayerPrefs.GetInt("Level_No") == 4)
        {
            time = 200f;
        }
        else if (PlayerPrefs.GetInt("Level_No") == 5)
        {
            time = 220f;
        }
        else if (PlayerPrefs.GetInt("Level_No") == 6)
        {
            time = 200f;
        }
        else if (PlayerPrefs.GetInt("Level_No") == 7)
        {
            time = 140f;
        }
        else if (PlayerPrefs.GetInt("Level_No") == 8)
        {
            time = 120f;
        }
        else if (PlayerPrefs.GetInt("Level_No") == 9)
        {
            time = 70;
        }
        else if (PlayerPrefs.GetInt("Level_No") == 10)
        {
            time = 60;
        }

        //setting ads on scene

        AdsManager.instance.ShowBanner();
        AdsManager.instance.ShowInterstitial();



    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(2f);
        ObjectivePanal.SetActive(true);/// shoing objective panel
        Time.timeScale = 0.001f;// pausing physics
    }
    // Update is called once per frame
    void Update()
    {
        time = time - Time.deltaTime; // reducing the time 
        txt.text = "" + Mathf.Round(time);

        if (time <= 0f)
        {
            Show_LevelFailPanal();// showing level fail panel
            time = 100f;
        }

    }



    public void Hide_GamePlayPanal()
    {
        //hiding game play panel

        GamePlayPanal.SetActive(false);
    }
    public void Ok_btn()
    {
        Time.timeScale = 1f;  //normalizing the physics

        ObjectivePanal.SetActive(false);

        GamePlayPanal.SetActive(true);
    }
    public void paused_btn()
    {
        // pausing sound 

        AudioListener.volume = 0;

        //showing ad

        StartCoroutine("call_ad");

        Time.timeScale = 0.0001f;
        GamePlayPanal.SetActive(false);

        LevelPausedPanal.SetActive(true);
        PlayerPrefs.SetInt("BackToMenu", 1);// setting back to menu opetion



    }
    public void resume_btn()
    {
        // play sound
        AudioListener.volume = 1;

        Time.timeScale = 1f;
        GamePlayPanal.SetActive(true);

        LevelPausedPanal.SetActive(false);


    }
    public void restart_btn()
    {
        AudioListener.volume = 1;
        Time.timeScale = 1f;
        Application.LoadLevel(Application.loadedLevelName);

    }
    public void home_btn()
    {
        AudioListener.volume = 1;


        Time.timeScale = 1f;
        Application.LoadLevel("Main_Menu");

        StartCoroutine("call_ad");

    }

    public void rate_btn()
    {
        RatePanal.SetActive(false);
        PlayerPrefs.SetInt("game_rated", 1);// setting game playerprefs 
        Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.jeepgame");
    }
    public void later_btn()
    {
        RatePanal.SetActive(false);
    }
    public void changeCam()
    {
        if (nextCam == 1)
        {
            FirstCam.SetActive(true);
            SecondCam.SetActive(false);
            map.SetActive(false);
            map.SetActive(true);

            nextCam = 2;


        }
        else if (nextCam == 2)
        {
            FirstCam.SetActive(false);
            SecondCam.SetActive(true);
            map.SetActive(false);
            map.SetActive(true);


            nextCam = 1;

        }


    }
    public void next_btn()
    {
        AudioListener.volume = 1;

        loading.SetActive(true);

        PlayerPrefs.SetInt("Level_No", PlayerPrefs.GetInt("Level_No") + 1);
        PlayerPrefs.Save();
        // Level 10 is the last one: after it, the player goes back to the menu to choose a level.
        Application.LoadLevel(PlayerPrefs.GetInt("Level_No") <= 10 ? "GamePlay" : "Main_Menu");

    }

    public void Show_LevelCompletePanal()
    {
        PlayerPrefs.SetInt("score", PlayerPrefs.GetInt("score") + 500);
        PlayerPrefs.Save();
        GamePlayPanal.SetActive(false);
        LevelCompletePanal.SetActive(true);



        if (PlayerPrefs.GetInt("Level_No") == 2 || PlayerPrefs.GetInt("Level_No") == 4)
        {
            if (PlayerPrefs.GetInt("game_rated") != 1)
                RatePanal.SetActive(true);
        }

        Time.timeScale = 0.0001f;
        StartCoroutine("call_ad");
    }
    public void Show_LevelFailPanal()
    {
        GamePlayPanal.SetActive(false);
        LevelFailPanal.SetActive(true);

        Time.timeScale = 0.0001f;

        StartCoroutine("call_ad");

    }

    //show level pause panal

    public void Show_LevelPausedPanal()
    {

        LevelPausedPanal.SetActive(true);

    }

    public void horn()
    {
        GameObject.Find("Horn").GetComponent<AudioSource>().enabled = true;
        GameObject.Find("Horn").GetComponent<AudioSource>().Play();

    }

    public void ad1_clicked()
    {
        //showing ad 1

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cargame");
    }
    public void ad2_clicked()
    {
        //showing ad2
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
    //passing id ofn ad1
    public void ad1()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.cargame");
    }
    //passing id ofn ad2
    public void ad2()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tractorgame");
    }
    //on ad close trigger
    public void adExit_Btn()
    {
        Ad_Panal.SetActive(false);
    }
    //calling ad
    IEnumerator call_ad()
    {
        yield return new WaitForSeconds(0.000001f);
        ShowAd();
    }
    //ad show methof
    void ShowAd()
    {
        Ad_Panal.SetActive(true);

        if (adno == 1)
        {
            ad_1.SetActive(true);
            ad_2.SetActive(false);
            adno = 2;
        }
        else if (adno == 2)
        {
            ad_1.SetActive(false);
            ad_2.SetActive(true);
            adno = 1;
        }
          
    }
}
