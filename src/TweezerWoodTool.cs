/*
 * Drives a tweezer that pulls three wood pieces from the mouth into a tray, following the same
 * pattern as the leaf tweezer. ObjectBeginDrag lifts it and zooms in, and a "WoodCollider" hit
 * grabs a piece that then follows the mouse in Update. A "WoodTrayCollider" hit hands the piece to
 * the tray's LeafDirtTray component by object name. LeafDropE blocks input for a second after each
 * drop and returns the tool to its tray until the third drop. MoveBackE then plays the finish
 * effect and, depending on saved mode flags, moves to the next tool or ends the game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TweezerWoodTool : MonoBehaviour
{
    SoundController _soundController;
    GameplayMainManager _gameplayMainManager;

    public GameObject moveableParent, stationaryParent;
    /// <summary>
    /// Input gate: false until EnableTween runs, for one second after each drop, and permanently
    /// once MoveBackE starts.
    /// </summary>
    bool canMove;
    Image imgOfTool;
    Sprite spriteOfMovableTool, spriteOfStationaryTool, spriteOfMovableTool2;
    Vector3 stationartyPos;
    RectTransform _rectTransform;
    BoxCollider2D _boxCollider2D;
    public GameObject finishParticle;

    int character;
    Vector2 moveRectSize = new Vector2(422f, 494f);
    Vector2 stationaryRectSize = new Vector2(209f, 176f);
    TweenScale _tweenScaleOfTool;

    void Start()
    {

        _tweenScaleOfTool = GetComponent<TweenScale>();
        _soundController = FindObjectOfType<SoundController>();

        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();
        imgOfTool = GetComponent<Image>();

        spriteOfMovableTool = Resources.Load<Sprite>("Gameplay/ToolsMove/10"); //wooden tool sprite
        spriteOfStationaryTool = Resources.Load<Sprite>("Gameplay/Tray/10");
        spriteOfMovableTool2 = Resources.Load<Sprite>("Gameplay/ToolsMove/10-1");

        _rectTransform = GetComponent<RectTransform>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
        stationartyPos = transform.localPosition;

        // The wood tray uses the same LeafDirtTray component as the leaf tray; woodDirtTrayGO must
        // be assigned in the Inspector.
        _woodDirtTray = woodDirtTrayGO.GetComponent<LeafDirtTray>();

    }

    public void EnableTween()
    {
        _tweenScaleOfTool.enabled = true; //enable TweenScale
        canMove = true;

    }

    void Update()
    {
        if (canMove)
        {
            // While a piece is held the tool tracks the mouse every frame, with no drag events
            // needed.
            if (haveAlreadyLeaf)
            {
                transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10F)); //instead of IBeginDrag
            }
        }

    }
    public void ObjectPointerDown()
    {


    }
    public void ObjectPointerUp()
    {
        // Returning to the tray is skipped while a piece is held or a side tool is colliding.
        if (canMove && !haveAlreadyLeaf && !GameplayMainManager.Instance.sideToolCollide)
        {
            transform.SetParent(stationaryParent.transform);
            _rectTransform.pivot = new Vector2(.5f, .5f);
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
            imgOfTool.sprite = spriteOfStationaryTool;
            imgOfTool.SetNativeSize();
            _boxCollider2D.enabled = false;
            // Unity's overloaded null check is also true after hint1 is destroyed on picking up
            // piece "1", so later calls do nothing.
            if (hint1 != null)
            {
                hint1.SetActive(false);
            }
            _tweenScaleOfTool.enabled = true; //enable tweenscale
            hintParent.SetActive(false);
            isBegin = false;
            _gameplayMainManager.ZoomOutMouth();

        }
        // These run on every release, even when the return was skipped, so side tool raycasts go
        // off and come back 0.7 seconds later through reset.
        GameplayMainManager.Instance.disableSideToolRaycasts();
        StartCoroutine(reset());

    }
    public void ObjectBeginDrag()
    {

        // The raycast target goes off before the checks, so a refused drag also disables it until
        // a release starts reset.
        GetComponent<Image>().raycastTarget = false;

        if (canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            GameplayMainManager.Instance.disableSideToolRaycasts();

            _soundController.PlayButtonTapSound();
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f)); //instead of IBeginDrag
            if (!haveAlreadyLeaf)
            {
                imgOfTool.sprite = spriteOfMovableTool;
                imgOfTool.SetNativeSize();

                _rectTransform.pivot = new Vector2(.5f, .5f);
            }

            _boxCollider2D.enabled = true;
            if (hint1 != null)
            {
                hint1.SetActive(true);
            }
            _tweenScaleOfTool.enabled = false; //disable tweenscale
            // Scale is forced to one because the disabled TweenScale may have stopped mid-pulse.
            transform.localScale = Vector3.one; //instead of IBeginDrag
            hintParent.SetActive(true);
            isBegin = true;
            _gameplayMainManager.ZoomInMouth();
            // The integer Random.Range returns 0 or 1, so this plays about half the time.
            if (Random.Range(0, 2) == 1)
            {
                SoundController._instance.PlayNuhuh();
            }
        }

    }
    public void ObjectDrag()
    {
        // Unlike the leaf tweezer, dragging also stops while a side tool is colliding.
        if (canMove && isBegin && !GameplayMainManager.Instance.sideToolCollide)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f)); //instead of IBeginDrag
        }

    }
    public void ObjectEndDrag()
    {
    }
    void OnTriggerEnter2D(Collider2D other)
    {

        // Only one piece can be held at a time; other wood colliders touched meanwhile are
        // ignored.
        if (other.gameObject.tag == "WoodCollider" && !haveAlreadyLeaf)
        {
            _gameplayMainManager.toolSelected = true;

            Debug.Log("Leaf Collided" + other.name);
            haveAlreadyLeaf = true;
            if (MyConstants.CHARACTER_INT == 1 || MyConstants.CHARACTER_INT == 3)
            {
                SoundController._instance.PlayBoyOuch();

            }
            else
            {
                SoundController._instance.PlayGirlOuch();

            }
            _soundController.PlayCatchingBugsSound();
            // Destroy is deferred to the end of the frame, so reading the name below still works.
            Destroy(other.gameObject);
            imgOfTool.sprite = spriteOfMovableTool2;

            leafName = other.gameObject.name;

            // leafCount is 0 only before the first drop, so the tray tween starts on the first
            // pickup only.
            if (leafCount == 0)
            {
                _woodDirtTray.TweenEnable();
            }
            if (leafName == "2")
            {
                hint2.SetActive(false);
                Debug.Log("2222");

            }
            else if (leafName == "1")
            {
                Debug.Log("1111");
                hint1.SetActive(false);
                // Destroying hint1 here is why ObjectPointerUp and ObjectBeginDrag guard it with
                // null checks.
                Destroy(hint1.gameObject);
            }
            else if (leafName == "3")
            {
                Debug.Log("3333");
                hint3.SetActive(false);
            }
            CharacterEyebrow.instance.PainExpression();
        }
        else if (other.gameObject.tag == "WoodTrayCollider" && haveAlreadyLeaf)
        {
            haveAlreadyLeaf = false;
            // The count reaches 3 on the third drop, which makes LeafDropE run MoveBackE instead
            // of returning the tool.
            leafCount++;
            imgOfTool.sprite = spriteOfMovableTool;
            _soundController.PlayCatchingBugsSound();

            if (leafName == "1")
            {
                _woodDirtTray.Leaf1();
            }
            else if (leafName == "2")
            {
                _woodDirtTray.Leaf2();
            }
            else if (leafName == "3")
            {
                _woodDirtTray.Leaf3();

            }
            StartCoroutine(LeafDropE());

        }
    }
    IEnumerator LeafDropE()
    {
        canMove = false;
        yield return new WaitForSeconds(1f);
        canMove = true;
        // For example, leafCount 1 or 2 sends the tool back through ObjectPointerUp, which works
        // because canMove was just restored and no piece is held.
        if (leafCount > 2)
        {

            StartCoroutine(MoveBackE());
        }
        else
        {
            ObjectPointerUp();
            _gameplayMainManager.toolSelected = false;
        }
    }
    IEnumerator MoveBackE()
    {
        _gameplayMainManager.ZoomOutMouth();

        hintParent.SetActive(false);
        canMove = false;
        finishParticle.SetActive(true);
        // The finish particle shows for three seconds before the tool returns.
        yield return new WaitForSeconds(3f);
        finishParticle.SetActive(false);
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 0f), "time", 0.5f, "islocal", true));
        transform.SetParent(stationaryParent.transform);
        _rectTransform.pivot = new Vector2(.5f, .5f);
        iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
        imgOfTool.sprite = spriteOfStationaryTool;
        // The same moveBackSpeedMain is waited twice: once for the tool's return tween, then again
        // before the done sound.
        yield return new WaitForSeconds(MyConstants.moveBackSpeedMain);
        // Slides the tray to a fixed local position over half a second.
        iTween.MoveTo(woodDirtTrayGO.gameObject, iTween.Hash("position", new      Vector3(-615f, 0f, 0f), "time", 0.5f, "islocal", true));
        imgOfTool.SetNativeSize();
        _boxCollider2D.enabled = false;
        yield return new WaitForSeconds(MyConstants.moveBackSpeedMain);
        _soundController.PlayDoneEffectSound();
        _tweenScaleOfTool.enabled = false;

        // Normal or career mode moves on to the next tool; any other mode ends the game.
        if (MyUtils.GetBool(MyConstants.GAMEPLAY_NORMAL) || MyUtils.GetBool(MyConstants.CAREER_MODE))
        {
            _gameplayMainManager.NextTool();

        }
        else
        {
            _gameplayMainManager.GameFinished();

        }
        CharacterEyebrow.instance.NormalExpression();
    }
    LeafDirtTray _woodDirtTray;
    public GameObject woodDirtTrayGO;
    string leafName;
    int leafCount;
    public GameObject hintParent, hint1, hint2, hint3;


    bool isBegin = false;
    bool haveAlreadyLeaf;


    /// <summary>
    /// Restores this image's raycast target and side tool raycasts 0.7 seconds after each release.
    /// </summary>
    IEnumerator reset()
    {
     
     yield return new WaitForSeconds(0.7f);
        GetComponent<Image>().raycastTarget = true;
        GameplayMainManager.Instance.enableSideToolRaycasts();
    }


}
