/*
 * Drives a tweezer that lifts three leaves out of the mouth into a tray. ObjectBeginDrag lifts it
 * and zooms in. A "LeafCollider" hit grabs one leaf, and the tool then follows the mouse in
 * Update. A "LeafTrayCollider" hit hands that leaf to LeafDirtTray by its object name. After each
 * drop, LeafDropE blocks input for a second and either sends the tool back to its tray or, after
 * the third drop, runs MoveBackE, which plays the finish effect and ends the game or moves to the
 * next tool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TweezerLeafTool : MonoBehaviour
{
    SoundController _soundController;
    GameplayMainManager _gameplayMainManager;

    public GameObject moveableParent, stationaryParent;
    /// <summary>
    /// Input gate: false until EnableTween runs, for one second after each drop, and from MoveBackE
    /// onward.
    /// </summary>
    public bool canMove;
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

        spriteOfMovableTool = Resources.Load<Sprite>("Gameplay/ToolsMove/1");
        spriteOfStationaryTool = Resources.Load<Sprite>("Gameplay/Tray/1");
        spriteOfMovableTool2 = Resources.Load<Sprite>("Gameplay/ToolsMove/1-1");

        _rectTransform = GetComponent<RectTransform>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
        // Captured before any drag, so the tool can ease back to its starting spot under
        // stationaryParent.
        stationartyPos = transform.localPosition;

        // leafDirtTrayGO must be assigned in the Inspector before Start runs.
        _leafDirtTray = leafDirtTrayGO.GetComponent<LeafDirtTray>();
    }

    public void EnableTween()
    {
        canMove = true;
        _tweenScaleOfTool.enabled = true;
    }

    void Update()
    {
        if (canMove)
        {
            // While a leaf is held the tool tracks the mouse every frame, so it moves even without
            // drag events.
            if (haveAlreadyLeaf)
            {
                transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f)); //instead of IBeginDrag
            }
        }

    }
    public void ObjectPointerDown()
    {


    }
    public void ObjectPointerUp()
    {
        // Releasing while holding a leaf, or while a side tool is colliding, leaves the tool where
        // it is.
        if (canMove && !haveAlreadyLeaf && !GameplayMainManager.Instance.sideToolCollide)
        {
            transform.SetParent(stationaryParent.transform);
            _rectTransform.pivot = new Vector2(.5f, .5f);
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
            imgOfTool.sprite = spriteOfStationaryTool;
            imgOfTool.SetNativeSize();
            _boxCollider2D.enabled = false;
            _tweenScaleOfTool.enabled = true;
            hintParent.SetActive(false);
            isBegin = false;
            _gameplayMainManager.ZoomOutMouth();

            // Side tool raycasts stay off until reset re-enables them 0.7 seconds later, together
            // with this image's raycast target.
            GameplayMainManager.Instance.disableSideToolRaycasts();
            StartCoroutine(reset());
        }
    }
    public void ObjectBeginDrag()
    {
        if (canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            GameplayMainManager.Instance.disableSideToolRaycasts();
            GetComponent<Image>().raycastTarget = false;
            _soundController.PlayButtonTapSound();
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f)); //instead of IBeginDrag
            if (!haveAlreadyLeaf)
            {
                imgOfTool.sprite = spriteOfMovableTool;
                imgOfTool.SetNativeSize();

                _rectTransform.pivot = new Vector2(.5f, .5f);
            }

            _boxCollider2D.enabled = true;
            _tweenScaleOfTool.enabled = false;
            // Scale is forced to one because the TweenScale that was just disabled may have
            // stopped mid-pulse.
            transform.localScale = Vector3.one; //instead of IBeginDrag
            hintParent.SetActive(true);
            isBegin = true;
            _gameplayMainManager.ZoomInMouth();
            // The integer Random.Range excludes its upper bound, so this yields 0 or 1 and the
            // sound plays about half the time.
            if (Random.Range(0, 2) == 1)
            {
                SoundController._instance.PlayNuhuh();
            }
        }
    }
    public void ObjectDrag()
    {
        // isBegin is set only when ObjectBeginDrag passed its checks, so a refused drag never
        // moves the tool.
        if (canMove && isBegin)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f)); //instead of IBeginDrag
        }

    }
    public void ObjectEndDrag()
    {
    }
    void OnTriggerEnter2D(Collider2D other)
    {

        // The haveAlreadyLeaf check limits the tool to one leaf at a time; other leaves touched
        // meanwhile are ignored.
        if (other.gameObject.tag == "LeafCollider" && !haveAlreadyLeaf)
        {
            _gameplayMainManager.toolSelected = true;

            _soundController.PlayCatchingBugsSound();

            Debug.Log("Leaf Collided");
            haveAlreadyLeaf = true;

            // Destroy takes effect at the end of the frame, so the name read below is still
            // available.
            Destroy(other.gameObject);
            imgOfTool.sprite = spriteOfMovableTool2;

            leafName = other.gameObject.name;
            // leafCount is 0 only until the first drop, so the tray tween starts once, on the
            // first pickup.
            if (leafCount == 0)
            {
                _leafDirtTray.TweenEnable();
            }
            // Leaves are told apart by the names "1", "2" and "3", and each name hides its
            // matching hint.
            if (leafName == "1")
            {
                hint1.SetActive(false);
            }
            else if (leafName == "2")
            {
                hint2.SetActive(false);
            }
            else if (leafName == "3")
            {
                hint3.SetActive(false);
            }
            // Character values 1 and 3 get the boy sound; any other value gets the girl sound.
            if (MyConstants.CHARACTER_INT == 1 || MyConstants.CHARACTER_INT == 3)
            {
                SoundController._instance.PlayBoyOuch();

            }
            else
            {
                SoundController._instance.PlayGirlOuch();

            }
            CharacterEyebrow.instance.PainExpression();
        }
        else if (other.gameObject.tag == "LeafTrayCollider" && haveAlreadyLeaf)
        {
            // A drop counts only while a leaf is held, and the count drives the finish check in
            // LeafDropE.
            haveAlreadyLeaf = false;
            leafCount++;
            imgOfTool.sprite = spriteOfMovableTool;
            _soundController.PlayCatchingBugsSound();
            if (leafName == "1")
            {
                _leafDirtTray.Leaf1();

            }
            else if (leafName == "2")
            {
                _leafDirtTray.Leaf2();

            }
            else if (leafName == "3")
            {
                _leafDirtTray.Leaf3();

            }
            StartCoroutine(LeafDropE());
        }
    }
    IEnumerator LeafDropE()
    {
        canMove = false;
        yield return new WaitForSeconds(1f);
        canMove = true;
        // For example, after the third drop leafCount is 3 and the tool finishes; after the first
        // or second drop, ObjectPointerUp sends it back, since canMove is true again and no leaf
        // is held.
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
        // canMove is never set true again after this, so the tool stays inert once finished.
        canMove = false;
        hintParent.SetActive(false);
        finishParticle.SetActive(true);
        yield return new WaitForSeconds(2f);
        finishParticle.SetActive(false);
        _soundController.PlayDoneEffectSound();
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 0f), "time", 0.5f, "islocal", true));
        transform.SetParent(stationaryParent.transform);
        _rectTransform.pivot = new Vector2(.5f, .5f);
        iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
        imgOfTool.sprite = spriteOfStationaryTool;
        // Waits MyConstants.moveBackSpeed, a different constant from the moveBackSpeedMain used by
        // the move tween.
        yield return new WaitForSeconds(MyConstants.moveBackSpeed);
        // Slides the tray to a fixed local position over half a second.
        iTween.MoveTo(leafDirtTrayGO.gameObject, iTween.Hash("position", new Vector3(-615f, 0f, 0f), "time", 0.5f, "islocal", true));
        imgOfTool.SetNativeSize();
        _boxCollider2D.enabled = false;
        _tweenScaleOfTool.enabled = false;
        CharacterEyebrow.instance.NormalExpression();
        // Career mode ends the game; any other mode asks the manager for the next tool.
        if (MyUtils.GetBool(MyConstants.CAREER_MODE))
        {
            _gameplayMainManager.GameFinished();

        }
        else
        {
            Debug.Log("here");
            _gameplayMainManager.NextTool();

        }
    }
    LeafDirtTray _leafDirtTray;
    public GameObject leafDirtTrayGO;
    string leafName;
    int leafCount;
    public GameObject hintParent, hint1, hint2, hint3;


    bool isBegin = false;
    bool haveAlreadyLeaf;
    /// <summary>
    /// Started from ObjectPointerUp; after 0.7 seconds it restores side tool raycasts and this
    /// image's raycast target.
    /// </summary>
    IEnumerator reset() { 
 
        yield return new WaitForSeconds(0.7f);
        GameplayMainManager.Instance.enableSideToolRaycasts();
        GetComponent<Image>().raycastTarget = true;
    }
}
