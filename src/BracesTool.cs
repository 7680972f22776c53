/*
 * Drag-and-drop tool that has to be dropped on a "BracesCollider" target twice. A begin drag swaps
 * in the moving sprite and makes the tool follow the pointer. Releasing it without a hit sends it
 * back to its tray slot. Each hit hides the tool and tweens it onto the target; MoveBackE then
 * brings it back and either re-arms it or, on the second hit, plays the finish effect and hands
 * over to GameplayMainManager. Side-tool raycasts are switched off during a drag and restored
 * afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class BracesTool : MonoBehaviour
{
    SoundController _soundController;
    GameplayMainManager _gameplayMainManager;
    public GameObject moveableParent;
    public GameObject stationaryParent;

    private Vector2 moveRectSize = new Vector2(422f, 494f);
    private Vector2 stationaryRectSize = new Vector2(209f, 176f);
    /// <summary>
    /// Gate for the drag and release handlers. It is false until EnableTween runs, and cleared
    /// while a hit is being played out.
    /// </summary>
    bool canMove;
    Image imgOfTool;
    Sprite spriteOfMovableTool;
    Sprite spriteOfStationaryTool;
    /// <summary>
    /// Local position captured in Start. Each return tween targets it with "islocal", which is why
    /// the tool is reparented to stationaryParent before returning.
    /// </summary>
    Vector3 stationartyPos;
    RectTransform _rectTransform;
    BoxCollider2D _boxCollider2D;
    public GameObject finishParticle;
    TweenScale _tweenScaleOfTool;
    public GameObject hintParent1;
    public GameObject hintParent2;

    /// <summary>
    /// Counts target hits and is never reset, so the finish branch in MoveBackE runs from the
    /// second hit on.
    /// </summary>
    int count;
    /// <summary>
    /// Set by an accepted begin drag and cleared by a hit, so ObjectDrag ignores drags whose begin
    /// was refused.
    /// </summary>
    bool isBegin;
    void Start()
    {
        _tweenScaleOfTool = GetComponent<TweenScale>();
        _soundController = FindObjectOfType<SoundController>();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();
        imgOfTool = GetComponent<Image>();
        spriteOfMovableTool = Resources.Load<Sprite>("Gameplay/ToolsMove/12");
        spriteOfStationaryTool = Resources.Load<Sprite>("Gameplay/Tray/12");
        _rectTransform = GetComponent<RectTransform>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
        stationartyPos = transform.localPosition;

    }

    /// <summary>
    /// Arms the tool: starts the idle scale pulse and allows dragging.
    /// </summary>
    public void EnableTween()
    {
        _tweenScaleOfTool.enabled = true;
        canMove = true;
    }
    // Update is called once per frame
    void Update()
    {

    }



    public void ObjectPointerDown()
    {
    }

    public void ObjectPointerUp()
    {
        // A release after a hit does nothing here, because OnTriggerEnter2D has already cleared
        // canMove and MoveBackE handles the return.
        if (canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            transform.SetParent(stationaryParent.transform);
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
            imgOfTool.sprite = spriteOfStationaryTool;
            imgOfTool.SetNativeSize();
            _boxCollider2D.enabled = false;
            _tweenScaleOfTool.enabled = true;
            hintParent1.SetActive(false);
            hintParent2.SetActive(false);
            GameplayMainManager.Instance.disableSideToolRaycasts();
            // reset turns side-tool raycasts and this tool's raycast back on after 0.7 s.
            StartCoroutine(reset());
        }
    }

    public void ObjectBeginDrag()
    {
        if (canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            GameplayMainManager.Instance.disableSideToolRaycasts();
            // This tool's raycast target stays off until reset or the re-arm branch of MoveBackE
            // restores it.
            GetComponent<Image>().raycastTarget = false;
            _soundController.PlayButtonTapSound();
            // Places the tool 15 screen pixels above the pointer, 10 units in front of the main
            // camera.
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y + 15f, 10f));
            imgOfTool.sprite = spriteOfMovableTool;
            imgOfTool.SetNativeSize();
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);

            _boxCollider2D.enabled = true;
            _tweenScaleOfTool.enabled = false;
            transform.localScale = new Vector3(1, 1, 1);
            hintParent1.SetActive(true);
            hintParent2.SetActive(true);
            isBegin = true;
        }
    }

    public void ObjectDrag()
    {
        if (canMove && isBegin && !GameplayMainManager.Instance.sideToolCollide)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y + 15f, 10f));
        }
    }

    public void ObjectEndDrag()
    {
    }


    /// <summary>
    /// The box collider is turned off at once, so one drag counts as at most one hit.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "BracesCollider")
        {
            canMove = false;
            isBegin = false;
            count++;
            _boxCollider2D.enabled = false;
            transform.SetParent(moveableParent.transform);

            imgOfTool.enabled = false;
            // The target's localPosition is used as a destination under moveableParent, so the two
            // have to share a coordinate space.
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(other.transform.localPosition.x, other.transform.localPosition.y, other.transform.localPosition.z), "time", 1f, "islocal", true));
            Debug.Log(count);
            _soundController.PlayCreamSound();
            hintParent1.SetActive(false);
            hintParent2.SetActive(false);
            StartCoroutine(MoveBackE());
        }
    }
    IEnumerator MoveBackE()
    {
        canMove = false;
        yield return new WaitForSeconds(1);
        imgOfTool.sprite = spriteOfStationaryTool;
        imgOfTool.SetNativeSize();
        transform.SetParent(stationaryParent.transform);
        _rectTransform.pivot = new Vector2(0.5f, 0.5f);
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true));
        iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.5f);
        imgOfTool.enabled = true;
        _boxCollider2D.enabled = false;
        yield return new WaitForSeconds(1f);
        _tweenScaleOfTool.enabled = false;
        // Worked through: the first hit leaves count at 1, and the else branch re-arms the tool.
        // The second hit makes it 2, shows finishParticle for 2 s, then calls NextTool and
        // GameFinished.
        if (count > 1)
        {
            canMove = false;
            finishParticle.SetActive(true);
            yield return new WaitForSeconds(2f);
            finishParticle.SetActive(false);
            _gameplayMainManager.NextTool();
            _soundController.PlayDoneEffectSound();
            GamePlayEnd();
        }
        else
        {
            canMove = true;
            GetComponent<Image>().raycastTarget = true;
            _tweenScaleOfTool.enabled = true;
            GameplayMainManager.Instance.enableSideToolRaycasts();
        }
    }

    private void GamePlayEnd()
    {
        _gameplayMainManager.GameFinished();
    }

    /// <summary>
    /// Delayed restore after a release that sent the tool back to the tray.
    /// </summary>
    IEnumerator reset()
    {
        yield return new WaitForSeconds(0.7f);
        GetComponent<Image>().raycastTarget = true;
        GameplayMainManager.Instance.enableSideToolRaycasts();
    }
}
