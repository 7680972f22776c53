/*
 * Drives a tool that breaks on its first touch with a dirt object tagged YellowDirt and then hands
 * over to myPartner. On the hit it locks the partner through CantIntract and scrapes five times.
 * It then rotates its two halves, part1 and part2, apart and drops them, calls EnableTween on the
 * partner and deactivates itself. Its pointer handlers depend only on canMove and do not consult
 * GameplayMainManager or block side tool raycasts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YellowDirtTool2 : MonoBehaviour
{


    private Vector3 offset;
    public Vector3 returningPos;
    private bool isBegin = false;
    public bool canMove = false;
    public TweenScale _tweenScale;
    public BoxCollider2D _boxCollider2D;
    public GameObject stationaryParet;
    private int totalDirtCount = 0;
    public GameObject part1, part2;
    public GameObject hintParent;
    public GameObject myPartner;


    // Use this for initialization
    void Start()
    {

    }

    public void EnableTween()
    {
        canMove = true;
        _tweenScale.enabled = true;
        iTween.MoveTo(this.gameObject, iTween.Hash("position", returningPos, "time", 0.4f,
            "islocal", true, "easetype", iTween.EaseType.linear));
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Presses are ignored until EnableTween sets canMove, and isBegin then lets ObjectDrag follow
    /// the pointer.
    /// </summary>
    public void ObjectPointerDown()
    {
        if (canMove)
        {
            isBegin = true;
            this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
            _boxCollider2D.enabled = true;
            _tweenScale.enabled = false;
            transform.localScale = new Vector3(1f, 1f, 1f);
            hintParent.SetActive(true);
            SoundController._instance.PlayButtonTapSound();
        }
    }
    public void ObjectDrag()
    {
        if (isBegin && canMove)
        {
            this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }
    }

    /// <summary>
    /// A release without a hit sends the tool back to returningPos over 0.4 s and hides the hint.
    /// </summary>
    public void ObjectPointerUp()
    {
        if (canMove)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", returningPos, "time", 0.4f,
                "islocal", true, "easetype", iTween.EaseType.linear));
            _tweenScale.enabled = true;
            _boxCollider2D.enabled = false;
            hintParent.SetActive(false);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "YellowDirt" && canMove)
        {
            // The partner is frozen first so it cannot be dragged while this tool scrapes and
            // breaks.
            myPartner.SendMessage("CantIntract");
            _boxCollider2D.enabled = false;
            canMove = false;
            hintParent.SetActive(false);
            this.transform.SetParent(other.transform);
            // Pinned at local (130, -82) inside the dirt, so the scrape tweens in BreakToolE move
            // it between y -82 and -102.
            this.transform.localPosition = new Vector3(130f, -82f, 0f);
            StartCoroutine(BreakToolE());
        }
    }

    IEnumerator BreakToolE(){
        yield return new WaitForSeconds(0.1f);
        SoundController._instance.PlayScratchSound();
        // Five down-and-up cycles of 0.2 s each give 2 s of scraping.
        for (int i = 0; i < 5; i++)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("y", -82f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.2f);
            iTween.MoveTo(this.gameObject, iTween.Hash("y", -102f, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(0.2f);
        }
        // The halves turn apart over 0.5 s to -23 and 35 degrees about z, then after 0.7 s fall to
        // y -572 over 1 s.
        iTween.RotateTo(part1.gameObject, iTween.Hash("z", -23f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(part2.gameObject, iTween.Hash("z", 35f, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        SoundController._instance.PlayToolBreakSound();
        yield return new WaitForSeconds(0.7f);
        iTween.MoveTo(part1.gameObject, iTween.Hash("position", new Vector3(-232f,-572f,0f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(part2.gameObject, iTween.Hash("position", new Vector3(100f, -572f, 0f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.8f);
        // The partner is woken with EnableTween 0.8 s into the 1 s fall, just before this object
        // is hidden.
        myPartner.SendMessage("EnableTween");
        this.gameObject.SetActive(false);
    }


    public void MoveBack()
    {
        StartCoroutine(MoveBackE());
    }

    IEnumerator MoveBackE()
    {
        yield return new WaitForSeconds(1f);
        this.transform.SetParent(stationaryParet.gameObject.transform);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", returningPos, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", Vector3.zero, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.4f);
        // Below 3 the tool becomes draggable again; otherwise it waits 0.4 s more and slides to y
        // -500.
        if (totalDirtCount < 3)
        {
            canMove = true;
        }
        else
        {
            yield return new WaitForSeconds(0.4f);
            iTween.MoveTo(this.gameObject, iTween.Hash("y", -500f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        }
    }


    /// <summary>
    /// Called by name through SendMessage, it stops dragging, the scale tween and collisions until
    /// EnableTween is called.
    /// </summary>
    void CantIntract()
    {
        canMove = false;
        _tweenScale.enabled = false;
        _boxCollider2D.enabled = false;
    }
}
