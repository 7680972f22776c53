/*
 * Runs one dental gameplay scene. It shows the chosen character, steps through the bottom tool bar
 * one tool at a time, swaps the progress bars, and ends the round with an ad, an unlock and a
 * final popup. Tools call back into it: NextTool moves the highlight to the next tool,
 * TeethFilligComplete counts fillings, and the zoom and raycast methods run while a tool is
 * dragged. Start invokes NextTool after one second to highlight the first tool.
 * currentSelectedTool, toolSelected and sideToolCollide are public state that the tools read and
 * write.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ConsoliDLL;

public class GameplayMainManager : Singleton<GameplayMainManager>
{
    AdsController _adsController;
    SoundController _soundController;
    /// <summary>
    /// Index into bottomTools. It starts at -1 so that the first NextTool call lands on index 0.
    /// </summary>
    public int currentSelectedTool = -1;
    public GameObject greenOxygen;
    public GameObject[] bottomTools;
    public GameObject mouthWaterGO;
    int character;
    public Transform allCharacterParent;
    public GameObject character1;
    public GameObject character2;
    public GameObject character3;
    public GameObject character4;
    public bool toolSelected;

    public GameObject trayParent;

    public GameObject bar1;
    public GameObject bar2;
    public GameObject bar3;
    public GameObject barNew;
    /// <summary>
    /// Counts TeethFilligComplete calls. The round only branches once this passes 1.
    /// </summary>
    int teethFillingCount = 0;

    public GameObject finalDonePopUp;

    public GameObject particle;
    Fade _fade;

    public GameObject gumInjuryPopup;
    public GameObject bottomToolInjury;
    public TweenScale _tweenInjuryPopup;

    public Image tooth;
    public Sprite newToothSprite;

    public GameObject characterParent;
    public GameObject bg;

    public bool sideToolCollide = false;

    CylinderOxygenTool _cylinderOxygenTool;
    WaterMouthTool _waterMouthTool;


    public GameObject careerModePopup;

    void Start()
    {
        FlurryAnalyticsCheck.StartFlurry("GameplayMain");
        
        _adsController = FindObjectOfType<AdsController>();
        _soundController = FindObjectOfType<SoundController>();

        _cylinderOxygenTool = FindObjectOfType<CylinderOxygenTool>();
        _waterMouthTool = FindObjectOfType<WaterMouthTool>();

        character = MyConstants.CHARACTER_INT;
        SelectedPlayer();
        _fade = FindObjectOfType<Fade>();
        Invoke("NextTool", 1);
    }

    void Update()
    {
        // Pressing A unlocks the next character straight away, without finishing the round.
        if (Input.GetKeyDown(KeyCode.A))
        {
            UnlockCharacter();
        }
    }

    public void EnableGumInjuryPopup()
    {
        gumInjuryPopup.SetActive(true);
        bottomToolInjury.SetActive(true);
    }

    public void DisableGumInjuryPopup()
    {
        StartCoroutine(DisableGumInjuryPopupE());
    }

    IEnumerator DisableGumInjuryPopupE()
    {
        // The reverse tween gets one second to play before the popup is hidden and the next tool
        // is highlighted.
        _tweenInjuryPopup.PlayReverse();
        yield return new WaitForSeconds(1);
        gumInjuryPopup.SetActive(false);
        bottomToolInjury.SetActive(false);
        NextTool();
    }

    void SelectedPlayer()
    {
        Debug.Log("Selected Character " + character);
        // character is 1-based and children are 0-based, so CHARACTER_INT 1 activates child 0.
        allCharacterParent.GetChild(character - 1).gameObject.SetActive(true);
    }

    public void ResetMouthWater()
    {
        StartCoroutine(ResetMouthE());
    }

    IEnumerator ResetMouthE()
    {
        // The int overload excludes the maximum, so the wait is 10 to 14 whole seconds before the
        // water scales back to full over 15 seconds.
        int ran = Random.Range(10, 15);
        yield return new WaitForSeconds(ran);
        iTween.ScaleTo(mouthWaterGO.gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 15f, "islocal", true, "easeType", iTween.EaseType.linear));
    }

    public void EnableGreenOxygen()
    {
        if (greenOxygen != null)
        {
            greenOxygen.SetActive(true);
        }
    }

    public void DisableGreenOxygen()
    {
        if (greenOxygen != null)
        {
            greenOxygen.SetActive(false);
        }
    }

    /// <summary>
    /// Turns off the pulse tween on the current tool, then advances the index and turns on the next
    /// tool's pulse. Once the index reaches bottomTools.Length, no tool is highlighted, and later
    /// calls keep raising the index.
    /// </summary>
    public void NextTool()
    {
        toolSelected = false;
        if (currentSelectedTool != -1)
        {
            bottomTools[currentSelectedTool].GetComponent<TweenScale>().enabled = false;
        }

        currentSelectedTool++;
        if (currentSelectedTool < bottomTools.Length)
        {
            bottomTools[currentSelectedTool].GetComponent<TweenScale>().enabled = true;
            // Moves the tool to the end of its parent's children so the UI draws it above its
            // siblings.
            bottomTools[currentSelectedTool].transform.SetAsLastSibling();
            // EnableTween is sent only when the tool's parent is active. A hidden tool gets its
            // TweenScale turned on but is not armed.
            if (bottomTools[currentSelectedTool].transform.parent.gameObject.activeSelf == true)
            {
                bottomTools[currentSelectedTool].SendMessage("EnableTween");
            }
        }
    }

    public void TeethFilligComplete()
    {
        teethFillingCount++;

        // The first call only counts. From the second call on, career mode finishes the game, and
        // otherwise barNew is shown and the next tool is highlighted. A third call would run this
        // branch again.
        if (teethFillingCount > 1)
        {
            if (MyUtils.GetBool(MyConstants.CAREER_MODE))
            {
                GameFinished();
            }
            else
            {
                ActivateBarNew();
                NextTool();
            }
        }
    }

    /// <summary>
    /// Each bar method leaves exactly one of bar1, bar2, bar3 and barNew active.
    /// </summary>
    public void ActivateBarNew()
    {
        bar1.SetActive(false);
        bar2.SetActive(false);
        bar3.SetActive(false);
        barNew.SetActive(true);
    }

    public void BarNewCompleted()
    {
        ActivateBar2();
    }

    public void ActivateBar2()
    {
        bar1.SetActive(false);
        bar3.SetActive(false);
        bar2.SetActive(true);
        barNew.SetActive(false);
    }

    public void ActivateBar3()
    {
        bar1.SetActive(false);
        bar2.SetActive(false);
        bar3.SetActive(true);
        barNew.SetActive(false);
    }

    public void GameFinished()
    {
        Debug.Log("appear pop up and show ad");
        // Slides the tool tray down to local y -800 after a half-second delay, moving it out of
        // view before the popup appears.
        iTween.MoveTo(trayParent, iTween.Hash("y", -800, "time", .4f, "islocal", true, "easetype", iTween.EaseType.easeInBack, "delay", .5f));
        DisableGreenOxygen();
        _adsController.SHOW_UNITY();
        _soundController.PlayGoodJobSound();
        // Advances character, so the character after the one played gets unlocked.
        UnlockCharacter();
        StartCoroutine(ShowFinalPopup());
    }

    IEnumerator ShowFinalPopup()
    {
        // The two-second wait lets the tray slide and the sound finish before the particles and
        // the popup that matches the mode appear.
        yield return new WaitForSeconds(2);
        particle.GetComponent<ParticleSystem>().Play();
        if (!MyUtils.GetBool(MyConstants.CAREER_MODE))
        {
            finalDonePopUp.SetActive(true);
        }
        else
        {
            careerModePopup.SetActive(true);            
        }
    }

    public void DoneButtonMethod()
    {
        Exit.stopAtLoading = true;
        FlurryAnalyticsCheck.EndSessionFlurry();
        Application.LoadLevel("SelectionScreen");
        _fade.FadeIn();
    }


    void UnlockCharacter()
    {
        // Increments the shared field, so each call unlocks the next index. For example, character
        // 2 sets "UnlockChar3", and a second call then sets "UnlockChar4".
        character++;
        MyUtils.SetBool("UnlockChar" + character.ToString(), true);
        Debug.Log("unlock character " + character + MyUtils.GetBool("UnlockChar" + character.ToString()));
    }

    public void ChangeToothSprite()
    {
        tooth.enabled = true;
        tooth.sprite = newToothSprite;
        // The two tweens start 1 s and 1.2 s after the sprite swap. Each runs 0.2 s, so the tooth
        // grows to 1.25 and then shrinks back to 1.
        iTween.ScaleTo(tooth.gameObject, iTween.Hash("scale", new Vector3(1.25f, 1.25f, 1.25f), "time", .2f, "islocal", true, "easetype", iTween.EaseType.linear, "delay", 1));
        iTween.ScaleTo(tooth.gameObject, iTween.Hash("scale", Vector3.one, "time", .2f, "islocal", true, "easetype", iTween.EaseType.linear, "delay", 1.2f));
    }



    public void ZoomInMouth()
    {
        // The background and the character parent scale together so the mouth stays lined up with
        // the scene behind it.
        iTween.ScaleTo(bg, iTween.Hash("scale", new Vector3(1.2f,1.2f,1.2f), "time", .2f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(characterParent, iTween.Hash("scale", new Vector3(1.2f, 1.2f, 1.2f), "time", .2f, "islocal", true, "easetype", iTween.EaseType.linear));

    }


    public void ZoomOutMouth()
    {
        iTween.ScaleTo(bg, iTween.Hash("scale", new Vector3(1, 1, 1), "time", .2f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(characterParent, iTween.Hash("scale", new Vector3(1, 1, 1), "time", .2f, "islocal", true, "easetype", iTween.EaseType.linear));

    }


    /// <summary>
    /// Stops the water and oxygen tool images from catching pointer events. InjectionTool calls
    /// this while its syringe is being dragged.
    /// </summary>
    public void disableSideToolRaycasts()
    {
        _waterMouthTool.GetComponent<Image>().raycastTarget = false;
        _cylinderOxygenTool.GetComponent<Image>().raycastTarget = false;
    }

    public void enableSideToolRaycasts()
    {
        _waterMouthTool.GetComponent<Image>().raycastTarget = true;
        _cylinderOxygenTool.GetComponent<Image>().raycastTarget = true;
    }
}
