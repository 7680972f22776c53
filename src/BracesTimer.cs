/*
 * Runs a one-shot fill countdown on the attached Image, then slides the parent panel away.
 * GameplayMainManager.Instance.toolSelected stays true while it runs. It is set back to false as
 * soon as the last slide starts, not when the slide ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BracesTimer : MonoBehaviour
{
    Image imgOfTimer;
    float fill;
    public GameObject parent;
    void Start()
    {
        imgOfTimer = GetComponent<Image>();
        StartCoroutine(TimerE());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator TimerE()
    {
        GameplayMainManager.Instance.toolSelected = true;

        yield return new WaitForSeconds(1);

        // Each step assigns fill before adding 0.015, so the assigned values run from 0 to 99 ×
        // 0.015 = 1.485. The value first passes 1 at step 67 (1.005).
        for (int i = 0; i < 100; i++)
        {
            imgOfTimer.fillAmount = fill;
            fill += 0.015f;
            yield return new WaitForSeconds(0.015f);
        }

        yield return new WaitForSeconds(0.5f);

        // Both targets are taken from this object's local x: a 0.3 s nudge 30 units right, then a
        // 0.5 s slide 500 units left.
        iTween.MoveTo(parent.gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x + 30f, 0, 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.25f);
        iTween.MoveTo(parent.gameObject, iTween.Hash("position", new Vector3(transform.localPosition.x - 500f, 0, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));


        GameplayMainManager.Instance.toolSelected = false;

    }
}
