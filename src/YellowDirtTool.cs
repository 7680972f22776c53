/*
 * Drives a laser tool that removes dirt objects tagged YellowDirt. It flies to its tray spot and
 * is dragged under the pointer, and on touching dirt it flickers its sprite for 2 s while the dirt
 * fades out. The pointer handlers move it and zoom the mouth in and out through
 * GameplayMainManager, and MoveBackE returns it to the tray after each dirt. After the third dirt
 * it slides off and calls ActivateBar2 on nextTool by name, and CantIntract lets another object
 * lock it through SendMessage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YellowDirtTool : MonoBehaviour {

    private Vector3 offset;
    public Vector3 returningPos;
    private bool isBegin = false;
    public bool canMove = false;
    public TweenScale _tweenScale;
    public BoxCollider2D _boxCollider2D;
    public GameObject stationaryParet;
    private int totalDirtCount = 0;
    public Image imgOfThis;
    public Sprite sprite1, sprite2;
    public GameObject hintParent;
    public GameObject nextTool;
    public GameObject myPartner;
    private GameplayMainManager _dentistManager;

    // Use this for initialization
    void Start () {
        _dentistManager = FindObjectOfType<GameplayMainManager>();
    }

    public void EnableTween(){
        canMove = true;
        _tweenScale.enabled = true;
        iTween.MoveTo(this.gameObject, iTween.Hash("position", returningPos, "time", 0.4f,
            "islocal", true, "easetype", iTween.EaseType.linear));
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void ObjectPointerDown(){
        // Side tool raycasts go off on every press, even one that canMove rejects; the reset
        // started by ObjectPointerUp turns them back on.
        GameplayMainManager.Instance.disableSideToolRaycasts();
        GetComponent<Image>().raycastTarget = false;
        if (canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            isBegin = true;
            this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
            _boxCollider2D.enabled = true;
            _tweenScale.enabled = false;
            // TweenScale is switched off just above, so the scale is set to 1 directly for the
            // drag.
            transform.localScale = new Vector3(1f, 1f, 1f);
            hintParent.SetActive(true);
            SoundController._instance.PlayButtonTapSound();
            _dentistManager.ZoomInMouth();
        }
    }

    public void ObjectDrag(){
        if (isBegin && canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }
    }

    public void ObjectPointerUp(){
        if (canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            iTween.MoveTo(this.gameObject, iTween.Hash("position", returningPos, "time", 0.4f,
                "islocal", true, "easetype", iTween.EaseType.linear));
            _tweenScale.enabled = true;
            _boxCollider2D.enabled = false;
            hintParent.SetActive(false);
            _dentistManager.ZoomOutMouth();
        }
        // This runs on every release, and the reset started next turns side tool raycasts back on
        // after 0.7 s.
        GameplayMainManager.Instance.disableSideToolRaycasts();
        StartCoroutine(reset());
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "YellowDirt" && canMove)
        {
            GameplayMainManager.Instance.toolSelected = true;
            _boxCollider2D.enabled = false;
            canMove = false;
            hintParent.SetActive(false);
            // Parenting to the dirt makes the fixed local offset (130, -58) sit relative to that
            // dirt.
            this.transform.SetParent(other.transform);
            this.transform.localPosition = new Vector3(130f, -58f, 0f);
            other.gameObject.SendMessage("DisableHint");
            totalDirtCount++;
            // The 2 s fade matches ScratchE's 10 sprite cycles of 0.2 s each.
            other.GetComponent<Image>().CrossFadeAlpha(0f, 2f, true);
            other.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            StartCoroutine(ScratchE());
        }
    }

    IEnumerator ScratchE(){
        SoundController._instance.PlayLaserSound();
        // Swapping sprite1 and sprite2 every 0.1 s makes the flicker, and the loop lasts 10 × 0.2
        // = 2 s.
        for (int i = 0; i < 10; i++)
        {
            imgOfThis.sprite = sprite1;
            yield return new WaitForSeconds(0.1f);
            imgOfThis.sprite = sprite2;
            yield return new WaitForSeconds(0.1f);
        }
        // The sound stops and sprite1 is restored before the return, so the tool rests showing
        // sprite1.
        SoundController._instance.StopLaserSound();
        imgOfThis.sprite = sprite1;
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
        // After dirt counts 1 and 2 the tool becomes draggable again; on the third it waits
        // another 0.4 s, slides to y -500 and sends ActivateBar2 to nextTool.
        if (totalDirtCount < 3)
        {
            canMove = true;
        }
        else
        {
            yield return new WaitForSeconds(0.4f);
            iTween.MoveTo(this.gameObject, iTween.Hash("y", -500f, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
            nextTool.SendMessage("ActivateBar2");
        }
        GameplayMainManager.Instance.toolSelected = false;
        // reset restores the tool's raycast target and the side tools 0.7 s after the return
        // finishes.
        StartCoroutine(reset());
    }


    /// <summary>
    /// Reached by name through SendMessage, as YellowDirtTool2 sends it to its myPartner. It stops
    /// dragging, the idle scale tween and the collider until EnableTween runs.
    /// </summary>
    void CantIntract()
    {
        canMove = false;
        _tweenScale.enabled = false;
        _boxCollider2D.enabled = false;
    }

    IEnumerator reset()
    {
        yield return new WaitForSeconds(0.7f);
        GameplayMainManager.Instance.enableSideToolRaycasts();
        GetComponent<Image>().raycastTarget = true;
    }
}
