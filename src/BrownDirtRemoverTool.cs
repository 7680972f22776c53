/*
 * Drag tool for scrubbing brown dirt. A begin drag zooms into the mouth, starts the cleaning sound
 * and a two-frame sprite animation, and lets the tool follow the pointer. BrownDirtCollider
 * patches fade while touched and raise proccessedDirtCount. The eighth cleared patch calls
 * ObjectPointerUp, which sends the tool back and, via SetCorrectSprite, starts MoveBackE.
 * MoveBackE plays the finish effect, then ends the game in career mode or moves on to the next
 * tool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BrownDirtRemoverTool : MonoBehaviour
{
    SoundController _soundController;
    GameplayMainManager _gameplayMainManager;
    public GameObject moveableParent;
    public GameObject stationaryParent;
    private Vector2 moveRectSize = new Vector2(422f, 494f);
    private Vector2 stationaryRectSize = new Vector2(209f, 176f);
    bool canMove;
    Image imgOfTool;
    Sprite spriteOfMovableTool;
    Sprite spriteOfStationaryTool;
    Sprite spriteOfMovableTool2;
    Vector3 stationartyPos;
    RectTransform _rectTransform;
    BoxCollider2D _boxCollider2D;
    public GameObject finishParticle;
    int character;
    TweenScale _tweenScaleOfTool;
    public GameObject hintParent;
    GameObject otherGO;
    int count;
    /// <summary>
    /// Raised by each BrownDirtCollider when its patch clears; the finish threshold is a count
    /// above 7.
    /// </summary>
    public int proccessedDirtCount;
    Image imgOfOther;
    /// <summary>
    /// Loop flag for ToolAnimationE. Clearing it ends the loop at its next check.
    /// </summary>
    bool isAnimate;
    bool isBegin;

    // Start is called before the first frame update
    void Start()
    {
        _tweenScaleOfTool = GetComponent<TweenScale>();
        _soundController = FindObjectOfType<SoundController>();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();
        imgOfTool = GetComponent<Image>();
        spriteOfMovableTool = Resources.Load<Sprite>("Gameplay/ToolsMove/6");
        spriteOfStationaryTool = Resources.Load<Sprite>("Gameplay/Tray/6");
        spriteOfMovableTool2 = Resources.Load<Sprite>("Gameplay/ToolsMove/6-1");
        _rectTransform = GetComponent<RectTransform>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
        stationartyPos = transform.localPosition;
    }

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
        // Raycasts are switched off on every release, even a refused one; reset below turns them
        // back on after 0.7 s.
        GetComponent<Image>().raycastTarget = false;
        GameplayMainManager.Instance.disableSideToolRaycasts();
        if (canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            isAnimate = false;
            StopCoroutine("ToolAnimationE");
            transform.SetParent(stationaryParent.transform);
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
            imgOfTool.sprite = spriteOfStationaryTool;
            imgOfTool.SetNativeSize();
            _boxCollider2D.enabled = false;
            _tweenScaleOfTool.enabled = true;
            hintParent.SetActive(false);
            _soundController.StopTeethCleaningSound();
            // Invoke with zero delay defers SetCorrectSprite instead of running it inline. The
            // stationary sprite and the finish check are therefore applied after this handler
            // returns.
            Invoke("SetCorrectSprite", 0f);
            _gameplayMainManager.ZoomOutMouth();

        }

        GameplayMainManager.Instance.disableSideToolRaycasts();
        StartCoroutine(reset());
    }

    private void SetCorrectSprite()
    {
        _rectTransform.pivot = new Vector2(0.5f, 0.5f);
        imgOfTool.sprite = spriteOfStationaryTool;
        imgOfTool.SetNativeSize();
        _boxCollider2D.enabled = false;

        // With 8 or more patches cleared, this locks the tool and starts the finish sequence.
        if (proccessedDirtCount > 7)
        {
            canMove = false;
            StartCoroutine(MoveBackE());
        }
    }

    public void ObjectBeginDrag()
    {
        if (canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            _soundController.PlayTeethCleaningSound();
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
            imgOfTool.sprite = spriteOfMovableTool;
            imgOfTool.SetNativeSize();
            // Off-centre pivot: the pointer holds the point 70% across and 80% up the tool's rect
            // rather than its centre.
            _rectTransform.pivot = new Vector2(0.7f, 0.8f);

            _boxCollider2D.enabled = true;
            _tweenScaleOfTool.enabled = false;
            transform.localScale = new Vector3(1, 1, 1);
            hintParent.SetActive(true);
            isAnimate = true;
            // Started by name so that StopCoroutine("ToolAnimationE") in ObjectPointerUp can stop
            // it; the string forms have to match.
            StartCoroutine("ToolAnimationE");
            isBegin = true;
            _gameplayMainManager.ZoomInMouth();
        }
    }

    public void ObjectDrag()
    {
        if (canMove && isBegin && !GameplayMainManager.Instance.sideToolCollide)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }
    }
    public void ObjectEndDrag()
    {
    }


    /// <summary>
    /// Entering a dirt patch marks a tool as in use in GameplayMainManager; the fading itself is
    /// done by the patch.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "BrownDirtCollider")
        {
            _gameplayMainManager.toolSelected = true;
            imgOfOther = other.gameObject.GetComponent<Image>();
            otherGO = other.gameObject;
            Debug.Log(other.gameObject.name);
        }
    }

    /// <summary>
    /// Alternates the two moving sprites every 0.1 s, a 0.2 s cycle, until isAnimate is cleared or
    /// the coroutine is stopped.
    /// </summary>
    IEnumerator ToolAnimationE()
    {
        while (isAnimate)
        {
            imgOfTool.sprite = spriteOfMovableTool;
            yield return new WaitForSeconds(0.1f);
            imgOfTool.sprite = spriteOfMovableTool2;
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Public way to finish the tool from outside: it resets the sprite, starts the finish sequence
    /// and stops the cleaning sound in one call.
    /// </summary>
    public void MoveBack()
    {
        SetCorrectSprite();
        StartCoroutine(MoveBackE());
        _soundController.StopTeethCleaningSound();
    }
    IEnumerator MoveBackE()
    {
        _gameplayMainManager.ZoomOutMouth();

        canMove = false;

        _rectTransform.pivot = new Vector2(0.5f, 0.5f);
        imgOfTool.sprite = spriteOfStationaryTool;
        imgOfTool.SetNativeSize();
        finishParticle.SetActive(true);
        yield return new WaitForSeconds(2f);
        finishParticle.SetActive(false);
        _boxCollider2D.enabled = false;
        Debug.Log("doneTool");
        _soundController.PlayDoneEffectSound();
        canMove = false;
        _tweenScaleOfTool.enabled = false;
        // Career mode ends the whole game here; otherwise play moves on to the next tool.
        if (MyUtils.GetBool(MyConstants.CAREER_MODE))
        {
            _gameplayMainManager.GameFinished();
        }
        else
        {
            _gameplayMainManager.NextTool();
        }
    }

    /// <summary>
    /// Restores this tool's raycast and side-tool raycasts 0.7 s after any release.
    /// </summary>
    IEnumerator reset()
    {
        yield return new WaitForSeconds(0.7f);
        GetComponent<Image>().raycastTarget = true;
        GameplayMainManager.Instance.enableSideToolRaycasts();
    }
}
