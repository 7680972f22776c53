/*
 * Drag-and-drop cream tool for the braces step. Once EnableTween sets canMove, beginning a drag
 * swaps in the moving sprite, turns on the box collider and hints, and each drag frame keeps the
 * tool under the pointer; a release without a hit sends it back to its tray spot. Entering a
 * collider tagged BracesCreamCollider snaps the tool beside it, counts the hit and runs MoveBackE,
 * which flashes the sprite, returns the tool and either re-arms it or, from the second hit on,
 * plays the finish effect and calls NextTool. Side-tool raycasts on the manager singleton stay off
 * during a drag or an application and are enabled again afterwards.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BracesCreamTool : MonoBehaviour
{
    private SoundController _soundController;
    private GameplayMainManager _gameplayMainManager;

    public GameObject moveableParent;
    public GameObject stationaryParent;
    #region Private Fields
    /// <summary>
    /// Set by EnableTween and cleared on a cream hit. It is set again only if fewer than two hits
    /// have been counted.
    /// </summary>
    private bool canMove;
    private Image imgOfTool;
    private Sprite spriteOfMovableTool;
    private Sprite spriteOfStationaryTool;
    private Sprite spriteOfMovableTool2;
    /// <summary>
    /// Local position read in Start. Every return tween moves to it in local space after
    /// reparenting to stationaryParent.
    /// </summary>
    private Vector3 stationartyPos;
    private RectTransform _rectTransform;
    private BoxCollider2D _boxCollider2D;
    public GameObject finishParticle;
    private TweenScale _tweenScaleOfTool;
    public GameObject hintParent1;
    public GameObject hintParent2;
    /// <summary>
    /// Number of BracesCreamCollider hits. Once it exceeds 1, on the second hit, MoveBackE ends the
    /// step instead of re-arming the tool.
    /// </summary>
    int count;
    /// <summary>
    /// Set in ObjectBeginDrag so that ObjectDrag moves the tool only after a drag was accepted;
    /// cleared on a hit.
    /// </summary>
    private bool isBegin;
    #endregion Private Fields

    #region Constant Variables
    private Vector2 moveRectSize = new Vector2(422f, 494f);
    private Vector2 stationaryRectSize = new Vector2(209f, 176f);
    #endregion

    private void Start()
    {
        _tweenScaleOfTool = GetComponent<TweenScale>();
        _soundController = FindObjectOfType<SoundController>();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();
        imgOfTool = GetComponent<Image>();

        // All three sprites load from Resources paths built from 11: the moving sprite, the tray
        // sprite, and a "-1" variant used for a flash while applying.
        spriteOfMovableTool = Resources.Load<Sprite>("Gameplay/ToolsMove/"+11);

        spriteOfStationaryTool = Resources.Load<Sprite>("Gameplay/Tray/" + 11);

        spriteOfMovableTool2 = Resources.Load<Sprite>("Gameplay/ToolsMove/" + 11+"-1");

        _rectTransform = GetComponent<RectTransform>();
        _boxCollider2D = GetComponent<BoxCollider2D>();

        stationartyPos = transform.localPosition;

    }
    public void EnableTween()
    {
        _tweenScaleOfTool.enabled = true;
        canMove = true;
    }
    private void Update()
    {



    }


    public void ObjectPointerDown()
    {

    }

    public void ObjectPointerUp()
    {
        // Release without a hit returns the tool to its tray spot. The sideToolCollide check keeps
        // this from running while the manager reports that flag.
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
            // reset turns raycasts back on for this image and for the side tools after 0.7 s.
            StartCoroutine(reset());
        }

    }



    #region Functions That Used When Option BeginDrag, Drag And EndDrag Are Selected In The Moving Prefab

    public void ObjectBeginDrag()
    {
        if (canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            GameplayMainManager.Instance.disableSideToolRaycasts();
            // With raycastTarget off, the carried image no longer blocks UI raycasts.
            GetComponent<Image>().raycastTarget = false;
            _soundController.PlayButtonTapSound();

            // The screen point at depth 10 is converted to world space, placing the tool under the
            // pointer.
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
            imgOfTool.sprite = spriteOfMovableTool;
            imgOfTool.SetNativeSize();
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
            _boxCollider2D.enabled = true;
            _tweenScaleOfTool.enabled = false;
            // The pulsing TweenScale was just stopped and may have left any scale, so the scale is
            // reset to one.
            transform.localScale = Vector3.one;
            hintParent1.SetActive(true);
            hintParent2.SetActive(true);
            isBegin = true;


        }
    }
    public void ObjectDrag()
    {
        if (canMove && isBegin && !GameplayMainManager.Instance.sideToolCollide)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }
    public void ObjectEndDrag()
    {

    }

    #endregion Functions That Used When Option BeginDrag, Drag And EndDrag Are Selected In The Moving Prefab



    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "BracesCreamCollider")
        {
            // toolSelected stays true for the whole application and is cleared at the end of
            // MoveBackE.
            _gameplayMainManager.toolSelected = true;
            canMove = false;
            isBegin = false;
            count++;

            // Turning the collider off prevents the same entry from counting twice.
            _boxCollider2D.enabled = false;
            transform.SetParent(moveableParent.transform);
            // Snaps over 0.2 s to 68 left of and 92 below the collider's local position, in the
            // new parent's space. For example, a collider at (300, 200) gives a target of (232,
            // 108).
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(other.transform.localPosition.x-68, other.transform.localPosition.y-92, other.transform.localPosition.z), "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
            hintParent2.SetActive(false);
            hintParent1.SetActive(false);
            _soundController.PlayCreamSound();
            StartCoroutine(MoveBackE());
        }
    }

    IEnumerator MoveBackE()
    {
        canMove = false;
        // Sprite flash: after 0.3 s the "-1" variant shows, after another 0.3 s the moving sprite
        // returns, then 2 s pass before the return.
        yield return new WaitForSeconds(0.3f);
        imgOfTool.sprite = spriteOfMovableTool2;
        yield return new WaitForSeconds(0.3f);
        imgOfTool.sprite = spriteOfMovableTool;
        yield return new WaitForSeconds(2);

        imgOfTool.sprite = spriteOfStationaryTool;
        imgOfTool.SetNativeSize();
        transform.SetParent(stationaryParent.transform);
        _rectTransform.pivot = new Vector2(0.5f, 0.5f);
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true));

        iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
        _boxCollider2D.enabled = false;
        yield return new WaitForSeconds(0.5f);

        _tweenScaleOfTool.enabled = false;
        // count > 1 is true from the second hit. The first hit re-arms the tool with raycasts and
        // the pulse; the second shows the particles for 2 s and advances with NextTool.
        if (count > 1)
        {
            canMove = false;
            finishParticle.SetActive(true);
            yield return new WaitForSeconds(2);
            finishParticle.SetActive(false);
            _soundController.PlayDoneEffectSound();
            _gameplayMainManager.NextTool();
        }
        else
        {
            canMove = true;
            GetComponent<Image>().raycastTarget = true;
            _tweenScaleOfTool.enabled = true;
        }
        // Runs on both branches. On the finishing branch it runs only after the particles' 2 s
        // wait.
        _gameplayMainManager.toolSelected = false;
        GameplayMainManager.Instance.enableSideToolRaycasts();
    }

    private IEnumerator reset()
    {
        yield return new WaitForSeconds(0.7f);
        GetComponent<Image>().raycastTarget = true;
        GameplayMainManager.Instance.enableSideToolRaycasts();
    }


}
