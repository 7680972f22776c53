/*
 * First drag tool in the sequence. Dragging starts on pointer down, and the tool follows the
 * pointer 30 pixels to its right. A release without a hit returns it to returningPos. Touching a
 * "FirstToolCollider" locks the tool and runs MoveBackE. That routine returns the tool, shows
 * firstToolImage, briefly enlarges the optional mouth, fades the image out and sends
 * "EnableGumInjuryPopup" to nextTool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class FirstTool : MonoBehaviour
{
    Vector3 offset;
    /// <summary>
    /// Local position under stationaryParet; each return tween targets it with "islocal".
    /// </summary>
    public Vector3 returningPos;
    bool isBegin;
    public bool canMove;
    public TweenScale _tweenScale;
    public BoxCollider2D _boxCollider2D;
    public GameObject stationaryParet;
    public GameObject firstToolImage;
    public GameObject nextTool;
    public GameObject mouth;
    // Start is called before the first frame update
    void Start()
    {

    }

    public void EnableTween()
    {
        canMove = true;
        _tweenScale.enabled = true;
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void ObjectPointerDown()
    {


        if (canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            GetComponent<Image>().raycastTarget = false;
            GameplayMainManager.Instance.disableSideToolRaycasts();
            isBegin = true;
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x + 30f, Input.mousePosition.y, 10f));
            _boxCollider2D.enabled = true;
            _tweenScale.enabled = false;
            transform.localScale = new Vector3(1, 1, 1);
            SoundController._instance.PlayButtonTapSound();
        }
    }

    public void ObjectDrag()
    {
        if (isBegin && canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x + 30f, Input.mousePosition.y, 10f));
        }
    }

    public void ObjectPointerUp()
    {
        if (canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", returningPos, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
            _tweenScale.enabled = true;
            _boxCollider2D.enabled = false;
            GameplayMainManager.Instance.disableSideToolRaycasts();
            StartCoroutine(reset());
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // canMove is checked and cleared here, so only one hit counts per arming.
        if (other.gameObject.tag == "FirstToolCollider" && canMove)
        {
            canMove = false;
            _tweenScale.enabled = false;
            _boxCollider2D.enabled = false;
            MoveBack();
        }
    }

    public void MoveBack()
    {
        StartCoroutine(MoveBackE());
    }

    IEnumerator MoveBackE()
    {
        // After the 0.7 s pause the tool is reparented, so returningPos is read in
        // stationaryParet's space.
        yield return new WaitForSeconds(0.7f);
        transform.SetParent(stationaryParet.gameObject.transform);
        iTween.MoveTo(gameObject, iTween.Hash("position", returningPos, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("rotation", Vector3.zero, "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        firstToolImage.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        // mouth is optional; each scale step is skipped when it is not assigned.
        if (mouth != null)
        {
            iTween.ScaleTo(mouth, iTween.Hash("scale", new Vector3(1.1f, 1.1f, 1.1f), "islocal", true));
        }
        yield return new WaitForSeconds(4f);
        if (mouth != null)
        {
            iTween.ScaleTo(mouth, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "islocal", true));
        }
        yield return new WaitForSeconds(0.4f);
        // Fades alpha to 0 over 1 s, ignoring time scale. The 1 s wait lets the fade finish before
        // the object is deactivated.
        firstToolImage.GetComponent<Image>().CrossFadeAlpha(0f, 1f, true);
        yield return new WaitForSeconds(1);
        firstToolImage.SetActive(false);
        // SendMessage needs a component on nextTool with a method of this name.
        nextTool.SendMessage("EnableGumInjuryPopup");

    }

    /// <summary>
    /// Restores side-tool raycasts and this tool's own raycast 0.7 s after a release that sent the
    /// tool back.
    /// </summary>
    IEnumerator reset()
    {
        yield return new WaitForSeconds(0.7f);
        GameplayMainManager.Instance.enableSideToolRaycasts();
        GetComponent<Image>().raycastTarget = true;
    }
}
