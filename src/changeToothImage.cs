/*
 * Cross-fades two tooth images using repeating invokes. FadeIn shows the new image and raises its
 * alpha by 0.12 every 0.1s. FadeOut lowers the old image's alpha by 0.05 every 0.1s and hides it
 * once the alpha reaches zero. Each alpha is reset when its fade ends, so the next fade starts
 * fresh. The same class also closes the gold tooth panel by playing its tweens in reverse and then
 * showing the green smoke and the gold tooth tray.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class changeToothImage : MonoBehaviour {
    public GameObject previousImageGObj, currentImageGObj;
    /// <summary>
    /// Only alphaFadeOut starts at 1. alphaFadeIn keeps the default of 0.
    /// </summary>
    float alphaFadeIn, alphaFadeOut = 1;

    Image previousImage, currentImage;

    public void ChangeImage(GameObject previousImage, GameObject currentImage) {
        // Both fades run at the same time, each driven by its own repeating invoke.
        FadeIn(currentImage);
        FadeOut(previousImage);
    }

    public void FadeOut(GameObject previousImageGO)
    {
        previousImageGObj = previousImageGO;
        previousImage = previousImageGO.GetComponent<Image>();
        InvokeRepeating("FadeOutStart", 0.1f, 0.1f);
    }

    public void FadeIn(GameObject currentImageGO)
    {
        currentImageGObj = currentImageGO;
        currentImageGO.SetActive(true);
        currentImage = currentImageGO.GetComponent<Image>();
        InvokeRepeating("FadeInStart", 0.1f, 0.1f);
    }

    public void FadeOutStart()
    {
        if(alphaFadeOut > 0)
        {
            Color tempColor = previousImage.color;
            // Starting from 1, the alpha reaches about zero after 20 steps, roughly 2s. Float
            // rounding can leave a tiny positive value, which then takes one more step.
            alphaFadeOut -= 0.05f;
            tempColor.a = alphaFadeOut;
            previousImage.color = tempColor;
            Debug.Log("Fade Out = " + tempColor.a);
        }
        else
        {
            previousImageGObj.SetActive(false);
            alphaFadeOut = 1;
            CancelInvoke("FadeOutStart");
        }
    }

    public void FadeInStart()
    {
        if (alphaFadeIn < 1)
        {
            Color tempColor = currentImage.color;
            Debug.Log("Image Fade In");
            // Starting from 0, the ninth tick sets the alpha to 1.08, about 0.9s in, and the tick
            // after that stops the fade.
            alphaFadeIn += 0.12f;
            tempColor.a = alphaFadeIn;
            currentImage.color = tempColor;
            Debug.Log("Fade In = " + tempColor.a);
        }
        else
        {
            alphaFadeIn = 0;
            CancelInvoke("FadeInStart");
        }
    }


    public GameObject BGPopUp, Tray, GreenSmoke,GoldToothPanel, goldenTeethTray;

    public void GoldToothPanelDisable()
    {
        BGPopUp.GetComponent<TweenScale>().PlayReverse();
        Tray.GetComponent<TweenPosition>().PlayReverse();
        StartCoroutine(IE_PanelDisable());
    }
    IEnumerator IE_PanelDisable()
    {
        // The 1s wait gives the reversed tweens time to finish before the panel is hidden.
        yield return new WaitForSeconds(1f);
        GreenSmoke.SetActive(true);
        GoldToothPanel.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        goldenTeethTray.SetActive(true);
    }
}
