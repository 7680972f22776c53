/*
 * Drives a draggable gel tool. CanIntract slides it to local (105, 263) and enables it. Pointer
 * down and drag make it follow the mouse 30 pixels to the right, and pointer up sends it back to
 * returningPos. When it touches an object tagged GelCollider, it locks onto that object, plays the
 * filling for 2.5 seconds, returns and slides away. It then fades the gel image and sends
 * CanIntract to nextTool, which passes control along a chain of tools.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GumFillingTool : MonoBehaviour
{

    Vector3 offset;
    public Vector3 returningPos;
    bool isBegin;
    public bool canMove;
    public TweenScale _tweenScale;
    public BoxCollider2D _boxCollider2D;
    public GameObject stationaryParet;

    public Image imgGel;
    public GameObject finishParticle;
    public GameObject nextTool;
    public GameObject hint;

    void Start()
    {
        CanIntract();
    }

    public void CanIntract ()
    {
        canMove = true;
        _tweenScale.enabled = true;
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(105, 263, 0), "time", .4f, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    void Update()
    {
    }

    public void ObjectPointerDown()
    {
        if (canMove)
        {
            isBegin = true;
            // The z value of 10 is the distance from the camera at which ScreenToWorldPoint places
            // the point. The +30 keeps the tool beside the cursor rather than under it.
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x + 30, Input.mousePosition.y, 10));
            _boxCollider2D.enabled = true;
            _tweenScale.enabled = false;
            transform.localScale = Vector3.one;
            SoundController._instance.PlayButtonTapSound();
            hint.SetActive(true);
        }
    }

    public void ObjectDrag()
    {
        // Raycasts on the tool's own image stay off while dragging so the pointer reaches what
        // lies underneath. reset turns them back on 0.7 s after release.
        GetComponent<Image>().raycastTarget = false;
        if (isBegin && canMove)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x + 30, Input.mousePosition.y, 10));
        }
    }

    public void ObjectPointerUp()
    {
        if (canMove)
        {
            iTween.MoveTo(gameObject, iTween.Hash("position", returningPos, "time", .4f, "islocal", true, "easetype", iTween.EaseType.linear));
            _tweenScale.enabled = true;
            _boxCollider2D.enabled = false;
            hint.SetActive(false);
        }
        // Runs even after canMove has gone false, so the image's raycast target is always
        // restored.
        StartCoroutine(reset());

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag =="GelCollider" && canMove)
        {
            hint.SetActive(false);
            _boxCollider2D.enabled = false;
            // Clearing canMove stops later pointer-up calls from pulling the tool back and keeps
            // this trigger from firing a second time.
            canMove = false;
            transform.SetParent(other.gameObject.transform);
            // Once parented to the gel collider, the tool sits at a fixed local offset of (-150,
            // 40) with no rotation.
            transform.localPosition = new Vector2(-150, 40);
            transform.localRotation = Quaternion.Euler(0, 0, 0);
            other.transform.GetChild(0).gameObject.SetActive(true);
            MoveBack();


           
        }
    }

    public void MoveBack()
    {
        StartCoroutine(MoveBackE());
    }

    IEnumerator MoveBackE()
    {
        SoundController._instance.PlayTeethFillingSound();

        yield return new WaitForSeconds(2.5f);

        SoundController._instance.StopTeethFillingSound();
        // Turning the particle object off and then on again restarts it even if it was already
        // active.
        finishParticle.SetActive(false);
        finishParticle.SetActive(true);
        SoundController._instance.PlayDoneEffectSound();


        // The tool is re-parented before moving so that returningPos is read in the stationary
        // parent's local space.
        transform.SetParent(stationaryParet.gameObject.transform);
        iTween.MoveTo(gameObject, iTween.Hash("position", returningPos, "time", .4f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.RotateTo(gameObject, iTween.Hash("rotation", Vector3.zero, "time", .4f, "islocal", true, "easetype", iTween.EaseType.linear));

        // Waits for the 0.4-second return to finish before sliding the tool off to local x -507.
        yield return new WaitForSeconds(.4f);
        iTween.MoveTo(gameObject, iTween.Hash("x", -507f, "time", .4f, "islocal", true, "easetype", iTween.EaseType.linear));

       imgGel.CrossFadeAlpha(0, 1, true);
       nextTool.SendMessage("CanIntract");
    }


    IEnumerator reset()
    {
        yield return new WaitForSeconds(.7f);

        GetComponent<Image>().raycastTarget = true;

    }
}
