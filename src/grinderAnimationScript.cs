/*
 * Drives the grinder's cutting sequence. Each BeginDrag after hasCollided has been set fires the
 * animator trigger "step" plus clipNo and then increases clipNo. GrinderReturn stops the animator,
 * puts the grinder back on the tray and raises isRotorStop so the rotor loops end. It then runs
 * IE_InitialToolsOut, which swaps the grinder images, starts the tools' out tweens and lowers and
 * raises the gold tooth block. Last, it shows the next tool, the hammer and the next tooth.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class grinderAnimationScript : MonoBehaviour {
    public bool hasCollided;
    public Animator cutLineAnim;
    /// <summary>
    /// Because this is static, one value is shared by all instances. Start sets it back to 1.
    /// </summary>
    public static int clipNo;
    public GameObject tray, grinderMovable, grinderStationary, toolMovableImage;
    public Sprite[] rotorImages;
    public grinderTool _grinderTool;
    public TweenPosition _grinderToolOut, _markerToolOut;

    public GameObject goldCutBlock, cutLine, markerLine, goldBlock, goldToothBlock, goldToothPanel;
    public GameObject nextTool, nextToolHammer, nextTooth;
    // Use this for initialization
    void Start () {
        _grinderTool.isRotorStop = false;
        // isRotorStop is cleared before the loop starts. If it were still set, the loop would end
        // right away.
        StartCoroutine(IE_RotorMotion());
        clipNo = 1;
        _grinderTool.isRotorStop = false;

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void BeginDrag()
    {
        if (hasCollided) {
            hasCollided = false;
            // hasCollided is used up here, so each collision moves the cut forward by one step.
            // For example, clipNo 1 fires "step1" and then becomes 2.
            cutLineAnim.SetTrigger("step" + clipNo);
            clipNo++;
            Debug.Log(clipNo);
        }
    }
    public void GrinderReturn()
    {
        cutLineAnim.enabled = false;
        this.gameObject.transform.SetParent(tray.transform);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(131,17,0), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0,0,0), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        // Both rotor loops check this flag, so each one ends after it finishes its current
        // four-frame cycle.
        _grinderTool.isRotorStop = true;
        StartCoroutine(IE_InitialToolsOut());

    }

    public IEnumerator IE_RotorMotion()
    {
        while (!_grinderTool.isRotorStop)
        {
            // One cycle shows rotorImages[0] through [3], 0.02s apart, so rotorImages needs at
            // least four entries.
            for (int i = 0; i <= 3; i++)
            {
                yield return new WaitForSeconds(0.02f);
                toolMovableImage.GetComponent<Image>().sprite = rotorImages[i];
            }
        }
    }

    public IEnumerator IE_InitialToolsOut()
    {
        grinderMovable.SetActive(false);
        grinderStationary.SetActive(true);
        yield return new WaitForSeconds(1f);
        _grinderToolOut.enabled = true;
        _markerToolOut.enabled = true;
        yield return new WaitForSeconds(0.5f);
        goldCutBlock.SetActive(true);
        markerLine.SetActive(false);
        cutLine.SetActive(false);
        nextTooth.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        // The block drops to 55 below the cut block's local y, stays there for 2s, and then
        // returns to y 0.
        iTween.MoveTo(goldToothBlock, iTween.Hash("y", goldCutBlock.transform.localPosition.y-55, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(2f);
        iTween.MoveTo(goldToothBlock, iTween.Hash("y", 0, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        goldBlock.GetComponent<Image>().enabled = false;
        goldCutBlock.GetComponent<TweenPosition>().enabled = true;
        yield return new WaitForSeconds(1f);
        goldCutBlock.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        nextTool.SetActive(true);
        nextToolHammer.SetActive(true);
    }
}
