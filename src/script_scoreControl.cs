/*
 * Tracks a round's score and multiplier, keeps them in PlayerPrefs, and on the next Start pays the
 * saved score out as coins and shows a game-over panel. saveBestScore writes the round result and
 * clears the scorePaid flag. The Start that follows reads that result once, sets the flag again
 * and freezes time until saveName resumes it. calcScore runs on a repeating invoke, while
 * addMultiplayer and useRestart change the multiplier from outside. Update counts adTimer up until
 * an ad gate opens, and ShowAds, called once per Start, uses that gate and a saved counter to
 * space out ads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using System;

public class script_scoreControl : MonoBehaviour {
    public Text scoreTxt, multiplayerTxt;

	/// <summary>
	/// score grows in calcScore, multiplayer is the live multiplier that scales each increment, and
	/// baseMultiplier is a saved bonus that Start adds to the chosen dot's value.
	/// </summary>
	public float score, multiplayer, baseMultiplier;
	/// <summary>
	/// Seconds of unpaused scoring so far, advanced only in calcScore; each increment is timer
	/// times the multiplier, so score grows faster the longer a round lasts.
	/// </summary>
	public float timer;

	public GameObject restartPanel;
    public float resetTimer;

    public float bestScore;
    public Text youScoredTxt, coinsTxt, bestScoreTxt;

    public script_CameraFollow cam1;

    public int firstRun;

    /// <summary>
    /// Set once adTimer passes waitFor and saved as 1; nothing here sets it back to false, so later
    /// launches skip the wait.
    /// </summary>
    public bool ad20sCheck;
    public float adTimer;
    /// <summary>
    /// Calls to ShowAds since the last ad, saved so the count carries across scene reloads.
    /// </summary>
    public int adCount;

    public float waitFor;

    public GameObject NameInputPanel;
    public InputField NameInputField;

    /// <summary>
    /// Static so it survives the scene reload between saveBestScore and the next Start, which reads
    /// it for the high-score text and then clears it.
    /// </summary>
    public static bool bestScoreWasSet;

    public script_HSController hsController;
    public Text inGameHighScoretxt;

    public int coinsGained;
    public float roundScore;
    public int countStarted;
    public script_dotChooser dotChooser;
    public Text multiplierTxt;

    public script_soundControl soundControl;

	// Use this for initialization
	void Start () {
        if (PlayerPrefs.HasKey("baseMultiplier"))
            baseMultiplier = PlayerPrefs.GetFloat("baseMultiplier");
	    else 
        {
            baseMultiplier = 0;
            PlayerPrefs.SetFloat("baseMultiplier", 0);
        }

        soundControl = gameObject.GetComponent<script_soundControl>();
        

        // Snapshot of the coin total before this Start adds the round's payout.
        PlayerPrefs.SetInt("coinsTemp", PlayerPrefs.GetInt("coins"));

        countStarted = 0;

        // Only the first Start after saveBestScore takes the saved round score, so a reload or
        // relaunch without a new round pays, shows and posts nothing again.
        roundScore = PlayerPrefs.GetInt("scorePaid") == 0 ? PlayerPrefs.GetFloat("score") : 0;
        PlayerPrefs.SetInt("scorePaid", 1);

        // Pays out the round score as coins, rounded to the nearest whole number. For example, a
        // score of 12.6 adds 13 coins.
        PlayerPrefs.SetInt("coins", Mathf.RoundToInt(roundScore) + PlayerPrefs.GetInt("coins"));
        coinsGained = Mathf.RoundToInt(roundScore);
        coinsTxt.text = "";       

        if (PlayerPrefs.HasKey("name"))
            NameInputField.text = PlayerPrefs.GetString("name");
        else {
            // New players get "Ball" plus six digits, each 0 to 9 because the int Range excludes
            // its upper bound; the name is saved so later launches reuse it.
            NameInputField.text = "Ball" + UnityEngine.Random.Range(0,10) + UnityEngine.Random.Range(0,10) + UnityEngine.Random.Range(0,10) + UnityEngine.Random.Range(0,10) + UnityEngine.Random.Range(0,10) + UnityEngine.Random.Range(0,10);
            PlayerPrefs.SetString("name", NameInputField.text);
        }

        // A round worth more than 3, or restartNo set to 1, opens the game-over state; time stays
        // frozen at timeScale 0 until saveName sets it back to 1.
        if (roundScore > 3 || PlayerPrefs.GetInt("restartNo") == 1)
        {
            Debug.Log("restartNo : " + PlayerPrefs.GetInt("restartNo"));
            // ----->>>> GameOver <<<---------
            Time.timeScale = 0f;
            if (bestScoreWasSet)
                youScoredTxt.text = "New High Score!\n" + PlayerPrefs.GetFloat("score");
            else { 
                youScoredTxt.text = "Eat Em All";

                if (roundScore > 3)
                    youScoredTxt.text = "Your Score: \n" + roundScore + " \nCoins Earned: \n" + Mathf.RoundToInt(roundScore);
            }
            bestScoreWasSet = false;
            NameInputPanel.SetActive(true);
            StartCoroutine("countCoins");

            // Hidden while the name panel is up; saveName enables it again.
            inGameHighScoretxt.enabled = false;
           
        }
        else 
        {
            youScoredTxt.text = "Eat Em All";
        }


        StartCoroutine("startGameScorePost");

        waitFor = 20f;
        

        if (PlayerPrefs.HasKey("ad20sCheck"))
        {
            if (PlayerPrefs.GetInt("ad20sCheck") == 1)
            {
                ad20sCheck = true;
                Debug.Log("ad2sCheck set to true");
            }
            else
            {
                ad20sCheck = false;
                Debug.Log("ad2sCheck set to false");
            }
        }
        else
        {
            PlayerPrefs.SetInt("ad20sCheck", 0);
            ad20sCheck = false;
        }


        if (PlayerPrefs.HasKey("adTimer"))
        {
            adTimer = PlayerPrefs.GetFloat("adTimer");
            Debug.Log("adTimer " + adTimer);
            
        }
        else
        {
            PlayerPrefs.SetFloat("adTimer", 0);
            adTimer = 0;
        }

        if (PlayerPrefs.HasKey("adCount"))
            adCount = PlayerPrefs.GetInt("adCount");
        else
        {
            adCount = 0;
            PlayerPrefs.SetInt("adCount", 0);
        }
            

        // Runs after ad20sCheck, adTimer and adCount are loaded above, because ShowAds reads the
        // gate and changes the count.
        ShowAds();

        cam1 = Camera.main.GetComponent<script_CameraFollow>();

        if (PlayerPrefs.HasKey("multiplayer"))
            multiplayer = PlayerPrefs.GetFloat("multiplayer");
        else
            PlayerPrefs.SetFloat("multiplayer", 1);


        if (PlayerPrefs.HasKey("bestScore")) {
            bestScore = PlayerPrefs.GetFloat("bestScore");
            Debug.Log("best score at start " + bestScore);
        }
        else
            PlayerPrefs.SetFloat("bestScore", 0);

        bestScoreTxt.text = Math.Round(bestScore, 2).ToString();
        

		timer = 0f;

        // First call after 4 seconds, then every half second.
        InvokeRepeating("calcScore", 4, 0.5f);

        // Every branch here assigns multiplayer, so this block, not the "multiplayer" load above,
        // sets the starting multiplier.
        if (PlayerPrefs.HasKey("multiplier"))
        {
            if (PlayerPrefs.HasKey("selectedDot"))
            {
                // The selected dot's configured value plus the saved bonus; for example, 1.5 and
                // 0.2 give 1.7, shown as "x1.7".
                multiplayer = dotChooser.dotsConfig[PlayerPrefs.GetInt("selectedDot")] + baseMultiplier;
                PlayerPrefs.SetFloat("multiplier", multiplayer);
            }
            else {
                multiplayer = 1;
                PlayerPrefs.SetFloat("multiplier", multiplayer);
            }
        }
        else
        {
            multiplayer = 1;
            PlayerPrefs.SetFloat("multiplier", multiplayer);
        }

        multiplierTxt.text = "x" + Math.Round(multiplayer, 2).ToString();


        
        

	}
	
	// Update is called once per frame
	void Update () {

        // Time.deltaTime is 0 while timeScale is 0, so the count stands still while the game-over
        // panel has time frozen. adTimer itself is only saved in saveBestScore.
        if (!ad20sCheck)
        {

            if (adTimer <= waitFor)
            {
                adTimer += Time.deltaTime;
            }
            else
            {
                ad20sCheck = true;
                PlayerPrefs.SetInt("ad20sCheck", 1);
            }
        }

	
	}


	void calcScore () {

        // While the camera shakes, neither timer nor score moves. With a multiplier of 1 and a
        // fixedDeltaTime of 0.02, three calls add 0.02, 0.04 and 0.06, so score reaches 0.12.
        if (!cam1.isShaking)
        {
            timer += Time.fixedDeltaTime;
            score += timer * multiplayer;
            scoreTxt.text = Math.Round(score, 2).ToString();
        }
        

		
	}

    public void addMultiplayer()
    {
        soundControl.playEat();

        // Each eaten dot adds 0.03; starting from 1, ten calls give about 1.3.
        multiplayer += 0.03f;
        multiplayerTxt.text = "x" + Math.Round(multiplayer, 2).ToString();

    }

    public void useRestart()
    {
        Handheld.Vibrate();

        // Doubles the multiplier and saves it under "multiplayer", a key that Start reads before
        // the multiplier block below it assigns a new value.
        multiplayer *= 2f;
        multiplayerTxt.text = "x" + Math.Round(multiplayer, 2).ToString();
        PlayerPrefs.SetFloat("multiplayer", multiplayer);

        // This can raise bestScore, so the best-score text is refreshed only afterwards.
        saveBestScore();
        
        bestScoreTxt.text = Math.Round(bestScore, 2).ToString();
    }


    public void saveBestScore()
    {

        // Saves ad progress so the next scene continues the 20-second count.
        PlayerPrefs.SetFloat("adTimer", adTimer);

        Debug.Log("saveBestScore initiated");

        // Rounds to two decimals, so 12.3456 is stored as 12.35; the best-score test below
        // compares the unrounded score.
        float roundedScore = (float)Math.Round(score, 2);

        PlayerPrefs.SetFloat("score", roundedScore);
        // Marks the score unpaid so the next Start pays it out exactly once.
        PlayerPrefs.SetInt("scorePaid", 0);

        Debug.Log("temp 1 " + roundedScore);

        if (score > bestScore)
        {
            Debug.Log("PlayerPrefs Best Score: " + PlayerPrefs.GetFloat("bestScore"));

            Debug.Log("temp 2 " + bestScore);
            PlayerPrefs.SetFloat("bestScore", roundedScore);
            bestScore = roundedScore;
            Debug.Log("setting bestscore");

            bestScoreWasSet = true;
        }
    }


    public void ShowAds()
    {

        if (ad20sCheck)
        {
            // Tracing from 0, calls leave the count at 1, 2 and 3; the fourth call shows an ad,
            // resets the count and then adds 1. After that an ad comes every third call.
            if (adCount > 2)
            {
                if (Advertisement.IsReady())
                {

                    Advertisement.Show();
                    Debug.Log("ad shown");


                }
                else
                    Debug.Log("can't show ad at showAds function");

                adCount = 0;
                PlayerPrefs.SetInt("adCount", 0);
            }
            adCount += 1;
            Debug.Log("adCount is " + adCount);
            PlayerPrefs.SetInt("adCount", adCount);
        }
        else
            Debug.Log("20s has not passed yet for ad");
        
    }

    public void saveName()
    {
        // Restores the multiplier that Start wrote under "multiplier" and shows it without
        // rounding.
        multiplayer = PlayerPrefs.GetFloat("multiplier");
        Debug.Log("baseMultiplier " + PlayerPrefs.GetFloat("baseMultiplier"));

        multiplayerTxt.text = "x" + multiplayer.ToString();

        inGameHighScoretxt.enabled = true;
        PlayerPrefs.SetString("name", NameInputField.text);
        Time.timeScale = 1f;
        NameInputPanel.SetActive(false);

    }

    IEnumerator startGameScorePost()
    {
        // Waits one frame before deciding whether to post.
        yield return 1;

        // The post threshold is 2.9 while the game-over branch needs more than 3, so a round of
        // 2.95 is posted without the game-over panel.
        if (roundScore > 2.9f)
            hsController.dodajDane();
    }


    IEnumerator countCoins() 
    {

        Debug.Log("countCoins initiated");

        int startCoins = PlayerPrefs.GetInt("coinsTemp");

        // Shows the total after payout, since Start adds this round's coins before starting this
        // coroutine.
        coinsTxt.text = "Total Coins: " + PlayerPrefs.GetInt("coins").ToString();

        yield return 1;

    }
}
