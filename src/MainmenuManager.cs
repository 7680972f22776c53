/*
 * Runs the main menu. On start it opens an analytics session, starts background music and an intro
 * sequence, flashes a laser sprite, and pulses the play button. It also polls every second until
 * an interstitial ad is cached. The button handlers share one btnGO field, which their click
 * animation reads. Scene changes fade out first and end the analytics session. An interstitial is
 * shown before the selection screen only if caching had succeeded by then.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using ChartboostSDK;
using LoopMeSdk;

public class MainmenuManager : MonoBehaviour
{

    SoundController _soundController;

    public GameObject playBtnGO, moreGameBtnGO, rateUsBtnGO;
    /// <summary>
    /// This is the button the click animation will scale. Each handler sets it before starting
    /// ButtonClickAnimE, which reads it straight away.
    /// </summary>
    GameObject btnGO;
    Fade _fade;
    
    public UnityEngine.UI.Image imgOfLaser;  
    public Sprite laserOn,laserOff;
    public UnityEngine.UI.Image imgOfBg;
    public Sprite bg2;
    public GameObject nurse;
	public GameObject characterGO;
    public GameObject laserGO;
    
    /// <summary>
    /// Set only by callChartAds once an interstitial is cached. PlayE reads it to decide whether to
    /// show one.
    /// </summary>
    bool hasAd;
    public GameObject loadingGO;
    /// <summary>
    /// Keeps the play button pulse loop going. PlayButtonMethod clears it.
    /// </summary>
    bool isAnim = true;
	// Use this for initialization
	void Start ()
	{
        hasAd = false;     
        FlurryAnalyticsCheck.StartFlurry("Mainmenu");
        _soundController = FindObjectOfType<SoundController>();
        // Started by name so PlayButtonMethod can stop it with StopCoroutine("PopAnimE").
        StartCoroutine("PopAnimE");
        _fade = FindObjectOfType<Fade>();
        callAds();
        StartCoroutine(LaserAnimE());
        StartCoroutine(AnimE());
		_soundController.PlayBgMusic();
	}

    #region UPDATE
    // Update is called once per frame
    void Update ()
	{
    }
    #endregion
    IEnumerator AnimE()
    {
        // Intro timeline: character at 1 s, new background at 1.5 s, nurse and laser at 2 s.
        yield return new WaitForSeconds(1f);
        characterGO.SetActive(true);
        yield return new WaitForSeconds(.5f);
        imgOfBg.sprite = bg2;
        yield return new WaitForSeconds(.5f);
        nurse.SetActive(true);
        laserGO.SetActive(true);
    }
    
     IEnumerator LaserAnimE()
    {
        while (true)
        {
            // The bound is drawn again on every loop check, so the number of flashes per burst
            // varies. Each flash lasts 0.2 s.
            for (int i = 0; i < Random.Range(4, 7); ++i)
            {
                imgOfLaser.sprite = laserOn;
                yield return new WaitForSeconds(0.1f);
                imgOfLaser.sprite = laserOff;
                yield return new WaitForSeconds(0.1f);  
            }
            // The integer overload excludes the upper bound, so the pause between bursts is 1 or 2
            // whole seconds.
            yield return new WaitForSeconds(Random.Range(1, 3));
        }
    }

    #region BUTTONS
    public void PlayButtonMethod()
    {
        btnGO = playBtnGO;
        // The button is reset to full scale after the pulse stops, in case it was stopped
        // mid-pulse.
        isAnim = false;
        StopCoroutine("PopAnimE");
        playBtnGO.transform.localScale = Vector3.one;
        StartCoroutine(ButtonClickAnimE());
        StartCoroutine(PlayE());
        _soundController.PlayButtonTapSound();
    }
    
    public void RateUsButtonMethod()
    {
        btnGO = rateUsBtnGO;
        StartCoroutine(ButtonClickAnimE());
        // Opening the store page waits 1 s so the click animation and tap sound play first.
        Invoke("RateUs",1f);
        _soundController.PlayButtonTapSound();
    }

    public void MoreGamesButtonMethod()
    {
        btnGO = moreGameBtnGO;
        StartCoroutine(ButtonClickAnimE());
        Invoke("MoreGames",1f);
        _soundController.PlayButtonTapSound();
    }

    IEnumerator PopAnimE()
    {
        // After 4 s, each cycle pulses the button twice in about 0.5 s and then rests 2 s. The
        // loop exits only at the next check of isAnim.
        yield return new WaitForSeconds(4f);
        while(isAnim)
        {
            iTween.ScaleTo(playBtnGO.gameObject, iTween.Hash("scale", new Vector3(1.3f,1.3f,1.3f), "time", 0.15f, "islocal", true,"easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.13f);
            iTween.ScaleTo(playBtnGO.gameObject, iTween.Hash("scale", new Vector3(1f,1f,1f),"time", 0.15f, "islocal", true,"easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.13f);     
            iTween.ScaleTo(playBtnGO.gameObject, iTween.Hash("scale", new Vector3(1.3f,1.3f,1.3f), "time", 0.15f, "islocal", true,"easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.13f);
            iTween.ScaleTo(playBtnGO.gameObject, iTween.Hash("scale", new Vector3(1f,1f,1f),"time", 0.15f, "islocal", true,"easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(2f);
        }

    }
    
    IEnumerator ButtonClickAnimE()
    {
        iTween.ScaleTo(btnGO.gameObject, iTween.Hash("scale", new Vector3(1.3f,1.3f,1.3f), "time", 0.15f, "islocal", true));
        yield return new WaitForSeconds(0.14f);
        iTween.ScaleTo(btnGO.gameObject, iTween.Hash("scale", new Vector3(1f,1f,1f),"time", 0.15f, "islocal", true));
    }
    IEnumerator PlayE()
    {
        yield return new WaitForSeconds(0.5f);
        _fade.FadeIn();
        yield return new WaitForSeconds(1f);
        loadingGO.SetActive(true);
        yield return new WaitForSeconds(1f);
        if(hasAd)
        {
         	Chartboost.showInterstitial(CBLocation.Default);
			yield return new WaitForSeconds(1f);
        }
        
        
        Application.LoadLevel("SelectionScreen");
        FlurryAnalyticsCheck.EndSessionFlurry();
    }

    void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Games+Studio");
    }
    void RateUs()
    {
        Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.dentist.hospital.adventure");
    }

    
    public void MiniGamesGames()
    {
        StartCoroutine(PlayMiniGamesE());
    }
    
    /// <summary>
    /// Stores character 3 as the selection before the mini game menu opens. The mini game managers
    /// read this value to decide which unlock flag to set.
    /// </summary>
    IEnumerator PlayMiniGamesE()
    {
        MyUtils.SetInt(MyConstants.SELECTED_CHARACTER, 3);
        yield return new WaitForSeconds(1f);
        _fade.FadeIn();
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel("MiniGameSelection");
        FlurryAnalyticsCheck.EndSessionFlurry();
    }
    #endregion

    #region ADS
    void callAds()
    {
        // Polling starts at 0.1 s and repeats every 1 s until an ad is available.
        InvokeRepeating("callChartAds", 0.1f, 1.0f);    
    }
    
    private void callChartAds()
    {
        // On success the repeat is cancelled, so hasAd never goes back to false in this scene.
        // Otherwise another cache request is made each second.
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            hasAd = true;
            print("Chart");
            CancelInvoke("callChartAds");
        }
        else
        {
            Chartboost.cacheInterstitial(CBLocation.Default);
        }
    }
    #endregion

    #region PRIVACY POLICY
    public void PrivacyPolicy()
    {
		Application.OpenURL("http://games.example/privacy.html");
    }
    #endregion

    #region ADS
    /// <summary>
    /// Public hooks for UI events. Each one hands off to the shared ads controller instance or the
    /// interstitial SDK, with no local state.
    /// </summary>
    public void ShowAdmob()
    {
        AdsController._instance.SHOW_ADMOB_INTERSTITIAL();
    }

    public void LoadLoop()
    {
        Debug.Log("Load Loop Me Dev");
        LoopMeInterstitial.LoadAds();
    }

    public void ShowLoop()
    {
        Debug.Log("Show Loop Me Dev");
        LoopMeInterstitial.ShowAds();
    }

    public void UnityShow()
    {
        AdsController._instance.SHOW_UNITY();
        
    }
    #endregion

}
