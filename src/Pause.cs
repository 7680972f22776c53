/*
 * Opens a pause pop-up that scales in and then freezes time, and either resumes play or loads a
 * scene by build index. It sets flags read by Exit: stopExitPopUp makes the exit pop-up keep time
 * frozen when dismissed, and Home restores stopAtLoading so Escape is blocked again after the
 * load.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.Advertisements;

public class Pause : MonoBehaviour {

    #region publicVariable

    public GameObject pausePopupParent;
    public GameObject popup;
    public GameObject transBG;
    public int selectionSceneIndex;
    public static bool pauseClicked = true;
    #endregion

    #region PrivateVariable



    #endregion

    #region default

    #endregion

    #region PublicMethod
    public void PauseClicked(Animation anim)
    {
        anim.Play();
        transform.SetAsLastSibling();
        pauseClicked = true;
        Exit.stopExitPopUp = true;
        pausePopupParent.SetActive(true);
        // The pop-up waits 0.1 s, grows over 0.2 s, and only then is time frozen.
        StartCoroutine("PausePopupEnableDelay");
        AdsController._instance.ON_PAUSE();
    }

    private IEnumerator PausePopupEnableDelay()
    {
        yield return new WaitForSeconds(0.1f);
        iTween.ScaleTo(popup.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear,"ignoreTimeScale",true));
        yield return new WaitForSeconds(0.2f);
        // Set last, because the scaled WaitForSeconds calls above would never finish with time
        // already frozen.
        Time.timeScale = 0;
    }

    public void ResumeClick()
    {
        Exit.stopExitPopUp = false;
        StopCoroutine("PausePopupEnableDelay");
        Time.timeScale = 1;
        iTween.ScaleTo(popup.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear, "ignoreTimeScale", true));

        StartCoroutine(PausePopUpCloseDelay());
    }

    private IEnumerator PausePopUpCloseDelay()
    {
        // Longer than the 0.2 s shrink tween, so the parent hides after the pop-up is gone.
        yield return new WaitForSeconds(0.5f);
        pausePopupParent.SetActive(false);
    }

    public void Home()
    {
        Exit.stopExitPopUp = false;
        Exit.stopAtLoading = true;
        // timeScale persists across scene loads, so it is reset to 1 before loading or the next
        // scene would start frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(selectionSceneIndex);
    }

    #endregion

    #region PrivateMethod

    #endregion
}
