/*
 * Shows an exit confirmation pop-up from a button or the Escape key, and freezes play while it is
 * open. Escape is ignored until three seconds after Start and acts only while Pause.pauseClicked
 * is true; Pause also writes these shared static flags. Closing takes one of two paths: if the
 * pause pop-up set stopExitPopUp, time stays frozen and only this pop-up hides; otherwise time
 * resumes first.
 */
using UnityEngine;
using System.Collections;

public class Exit : MonoBehaviour {

    #region publicVariable

    public GameObject exitPopupParent;
    public GameObject popup;
    public GameObject exitButtonGO;
    public GameObject transBG;
    public bool isMainMenu;
    /// <summary>
    /// Static, so it outlives a scene load; Pause.Home sets it back to true, and EnableExitClick
    /// clears it three seconds after Start.
    /// </summary>
    public static bool stopAtLoading=true;
    public static bool stopExitPopUp;

    private bool isFirstClick = false;

    #endregion

    #region default

    void Start()
    {
        if (isMainMenu)
        {
            exitButtonGO.SetActive(true);
        }
        else
        {
            exitButtonGO.SetActive(false);
        }
        StartCoroutine(EnableExitClick());
    }

	private void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && !stopAtLoading && Pause.pauseClicked)
		{
            ExitClicked();
        }
		
	}

    #endregion

    #region PublicMethod

    public void ExitClicked()
    {
        AdsController._instance.ON_EXIT();
        // Moving this object to the end of its parent's children makes the pop-up draw above its
        // siblings.
        transform.SetAsLastSibling();
        exitPopupParent.SetActive(true);
        // ignoreTimeScale keeps the tween running even though play is frozen right after.
        iTween.ScaleTo(popup.gameObject,iTween.Hash("scale",Vector3.one,"time",0.2f,"islocal",true,"easetype",iTween.EaseType.linear,"ignoreTimeScale",true));
        StartCoroutine(AnimStopE(0));
    }

    IEnumerator AnimStopE(float time)
    {
        // The coroutine yields once before setting timeScale to its argument, which is 0 here and
        // freezes play.
        yield return new WaitForSeconds(0);
        Time.timeScale = time;
    }

    public void YesClick()
    {
        Application.Quit();
    }

    public void NoClick()
    {
        if (!Pause.pauseClicked)
        {
            return;
        }
        iTween.ScaleTo(popup.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoreTimeScale", true));
        // When opened over the pause pop-up, time stays frozen and the pop-up hides after half a
        // second of real time.
        if (stopExitPopUp)
            StartCoroutine(ExitPopupCloseDelayE());
        else
        {
            Time.timeScale = 1f;
            // 0.21 s is just past the 0.2 s shrink tween, so the parent hides after the pop-up has
            // scaled to zero.
            Invoke("ExitPopupCloseDelay",0.21f);
        }


    }

    private void ExitPopupCloseDelay()
    {
        exitPopupParent.SetActive(false);
    }

    #endregion

    #region IEnumerator

    private IEnumerator ExitPopupCloseDelayE()
    {        
        // Real time is used because timeScale is 0 on this path, where scaled waits would not
        // advance.
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + 0.5f)
        {
            yield return null;
        }
        exitPopupParent.SetActive(false);
    }

    private IEnumerator EnableExitClick()
    {
        yield return new WaitForSeconds(3);
        stopAtLoading = false;
    }

    #endregion

    #region PrivateMethod

    #endregion
}
