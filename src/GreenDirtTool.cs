/*
 * Drives a draggable scraping tool that flies to its tray spot, follows the pointer, scrapes each
 * dirt object tagged GreenDirt it touches and then returns, retiring after the third dirt. UI
 * pointer events call ObjectPointerDown, ObjectDrag and ObjectPointerUp in that order, and canMove
 * together with the manager's sideToolCollide flag gates all three. A trigger hit hands control to
 * ScratchE and then MoveBackE, which uses totalDirtCount to decide whether the tool may be dragged
 * again or slides off and wakes nextTool1. Side tool raycasts are switched off on each release and
 * back on by reset 0.7 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GreenDirtTool : MonoBehaviour {

    private Vector3 offset;
    public Vector3 returningPos;
    private bool isBegin = false;
    public bool canMove = false;
    public TweenScale _tweenScale;
    public BoxCollider2D _boxCollider2D;
    public GameObject stationaryParet;
    /// <summary>
    /// Counts the dirt objects scraped so far; MoveBackE retires the tool once this reaches 3.
    /// </summary>
    private int totalDirtCount = 0;
    public GameObject hintParent;
    public GameObject nextTool1;
    public GameObject nextTool2;
    private GameplayMainManager _dentistManager;

    // Use this for initialization
    void Start()
    {
        // Flies the tool to returningPos and makes it draggable as soon as the scene starts.
        EnableTween();
        _dentistManager = FindObjectOfType<GameplayMainManager>();
    }

    public void EnableTween()
    {
        canMove = true;
        _tweenScale.enabled = true;
        // The move runs in local space over 0.4 s, so returningPos is relative to the tool's
        // current parent.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", returningPos, "time", 0.4f,
            "islocal", true, "easetype", iTween.EaseType.linear));
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ObjectPointerDown()
    {
        // This runs before the canMove check, so the tool stops catching raycasts even when the
        // press is ignored; reset turns it back on after release.
        GetComponent<Image>().raycastTarget = false;
        if (canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            GameplayMainManager.Instance.disableSideToolRaycasts();
            isBegin = true;
            // Snaps the tool under the pointer; the z of 10 sets how far in front of the camera
            // the screen point is projected.
            this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
            // The collider is on only while the tool is held, so OnTriggerEnter2D can fire only
            // during a drag.
            _boxCollider2D.enabled = true;
            _tweenScale.enabled = false;
            transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            hintParent.SetActive(true);
            SoundController._instance.PlayButtonTapSound();
            _dentistManager.ZoomInMouth();
        }
    }
    public void ObjectDrag()
    {
        if (isBegin && canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }
    }

    public void ObjectPointerUp()
    {
        if (canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", returningPos, "time", 0.4f,
                "islocal", true, "easetype", iTween.EaseType.linear));
            _tweenScale.enabled = true;
            _boxCollider2D.enabled = false;
            hintParent.SetActive(false);
            _dentistManager.ZoomOutMouth();
        }
        // This runs whether or not the drag was allowed, so side tools stay blocked until reset
        // restores them 0.7 s later.
        GameplayMainManager.Instance.disableSideToolRaycasts();
        StartCoroutine(reset());
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // canMove blocks a second dirt hit while the tool is already scraping or returning.
        if (other.gameObject.tag == "GreenDirt" && canMove)
        {
            GameplayMainManager.Instance.toolSelected = true;
            _boxCollider2D.enabled = false;
            canMove = false;
            hintParent.SetActive(false);
            // Parenting to the dirt makes the fixed local offset below, and the scrape tweens in
            // ScratchE, relative to that dirt object.
            this.transform.SetParent(other.transform);
            this.transform.localPosition = new Vector3(28f, -93f, 0f);
            // SendMessage calls any DisableHint method on the dirt's components, by name.
            other.gameObject.SendMessage("DisableHint");
            totalDirtCount++;
            // Fades the dirt to transparent over 2 s, ignoring time scale, and its collider is
            // turned off so it cannot be hit again.
            other.GetComponent<Image>().CrossFadeAlpha(0f, 2f, true);
            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            StartCoroutine(ScratchE());
        }
    }

    IEnumerator ScratchE()
    {
        SoundController._instance.PlayScratchSound();
        // Five down-and-up cycles of 0.2 s each take 2 s in total, matching the dirt's 2 s fade.
        for (int i = 0; i < 5; i++)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("y", -93f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(this.gameObject, iTween.Hash("y", -103f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.2f);
        }

        MoveBack();
        SoundController._instance.PlayDoneEffectSound();

    }

    public void MoveBack()
    {
        StartCoroutine(MoveBackE());
    }

    IEnumerator MoveBackE()
    {
        yield return new WaitForSeconds(1f);
        _dentistManager.ZoomOutMouth();
        this.transform.SetParent(stationaryParet.gameObject.transform);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", returningPos, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", Vector3.zero, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.4f);
        // After dirt counts 1 and 2 the tool becomes draggable again; on the third it slides to y
        // -450 and calls EnableTween on nextTool1.
        if (totalDirtCount < 3)
        {
            canMove = true;
        }
        else
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("y", -450, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
            nextTool1.SendMessage("EnableTween");
        }
        // This is cleared in both branches so the manager sees that no tool is busy.
        GameplayMainManager.Instance.toolSelected = false;
    }

    IEnumerator reset()
    {
        yield return new WaitForSeconds(0.7f);
        GameplayMainManager.Instance.enableSideToolRaycasts();
        GetComponent<Image>().raycastTarget = true;
    }
}
