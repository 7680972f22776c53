/*
 * Drag-and-drop tool for the step where processedTool equals 2. A drag hides the tray image, shows
 * movingTool and carries the tool under the pointer; a release without a hit returns it to its
 * tray spot. Entering a collider tagged TemperatureToolCollider parents the tool to it at a fixed
 * offset, shows temperatureMachine and starts MoveBackE. MoveBackE pops the tool, waits, plays the
 * finish effect, returns the tool, slides the machine to a fixed local position and calls
 * NextTool.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class TemperatureTool : MonoBehaviour
{
    private SoundController _soundController;
    private GameplayCommonManager _gameplayCommonManager;

    public GameObject moveableParent;
    public GameObject stationaryParent;

    #region Private Fields

    private Image imgOfTool;
    private Sprite spriteOfMovableTool;
    private Sprite spriteOfStationaryTool;
    private Vector3 stationartyPos;
    private RectTransform _rectTransform;
    private BoxCollider2D _boxCollider2D;
    public GameObject temperatureMachine;
    public GameObject finishParticle;
    public GameObject temperatureValue;
    private int character;
    private TweenScale _tweenScaleOfTool;
    public GameObject hint2;
    private bool isBegin;
    #endregion Private Fields


    public GameObject movingTool;

    #region Constant Variables

    /// <summary>
    /// Public, so other components can change it. Once it is false, ObjectBeginDrag, ObjectDrag and
    /// the return branch of ObjectPointerUp all do nothing.
    /// </summary>
    public bool canMove = true;
    private Vector2 moveRectSize = new Vector2(422f, 494f);
    private Vector2 stationaryRectSize = new Vector2(209f, 176f);

    #endregion Constant Variables
    private void Start()
    {
        _tweenScaleOfTool = GetComponent<TweenScale>();
        _soundController = FindObjectOfType<SoundController>();
        _gameplayCommonManager = FindObjectOfType<GameplayCommonManager>();
        StartCoroutine(LateRefrenceAssignerE());
        character = MyUtils.GetInt(MyConstants.SELECTED_CHARACTER);
        imgOfTool = GetComponent<Image>();

        spriteOfMovableTool = Resources.Load<Sprite>("Common/tempreture");

        spriteOfStationaryTool = Resources.Load<Sprite>("Common/tray-tempreture");


        _rectTransform = GetComponent<RectTransform>();
        _boxCollider2D = GetComponent<BoxCollider2D>();

        stationartyPos = transform.localPosition;


    }

    public void EnableTween()
    {
        _tweenScaleOfTool.enabled = true;
    }

    private void Update()
    {

    }
    IEnumerator LateRefrenceAssignerE()
    {
        yield return new WaitForSeconds(3f);
    }

    public void ObjectPointerDown()
    {

    }
    public void ObjectPointerUp()
    {
        // The processedTool == 2 check limits this tool to its own turn; other values leave it
        // where it is.
        if (canMove && _gameplayCommonManager.processedTool == 2)
        {

            transform.SetParent(stationaryParent.transform);
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", 0.4f, "islocal", true));
            imgOfTool.enabled = true;
            movingTool.SetActive(false);
            _boxCollider2D.enabled = false;
            hint2.SetActive(false);
            _tweenScaleOfTool.enabled = true;

        }


        // Runs after every release and restores raycasts on the tool image after 0.7 s.
        StartCoroutine(reset());
    }



    #region Functions That Used When Option BeginDrag, Drag And EndDrag Are Selected In The Moving Prefab

    public void ObjectBeginDrag()
    {
        if (canMove && _gameplayCommonManager.processedTool == 2)
        {
            // With raycastTarget off, the carried image stops blocking UI raycasts until reset
            // restores it.
            GetComponent<Image>().raycastTarget = false;
            // The screen point at depth 10 is converted to world space, placing the tool under the
            // pointer.
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
            imgOfTool.enabled = false;
            movingTool.SetActive(true);
            _boxCollider2D.enabled = true;
            hint2.SetActive(true);
            _tweenScaleOfTool.enabled = false;
            // Scale is reset because the stopped pulse tween may have left any size.
            transform.localScale = Vector3.one;
            isBegin = true;
        }
    }
    public void ObjectDrag()
    {
        if (canMove && _gameplayCommonManager.processedTool == 2  && isBegin)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }
    public void ObjectEndDrag()
    {
    }

    #endregion Functions That Used When Option BeginDrag, Drag And EndDrag Are Selected In The Moving Prefab

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "TemperatureToolCollider")
        {
            transform.SetParent(other.transform);
            canMove = false;
            hint2.SetActive(false);
            temperatureMachine.SetActive(true);
            // Disabling the target's collider keeps a second entry from starting MoveBackE again.
            other.GetComponent<BoxCollider2D>().enabled = false;
            // The offset (90, -35, 0) is relative to the collider, since the tool was just
            // parented to it.
            transform.localPosition = new Vector3(90, -35, 0);
            StartCoroutine(MoveBackE());
        }
    }
    IEnumerator MoveBackE()
    {
        // Pop: scales to 1.3 over 0.15 s and back. The 0.13 s waits let each tween start just
        // before the previous one ends.
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.13f);
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.13f);
        // About 7.26 s pass after the hit before the finish particles appear; they then show for 2
        // s.
        yield return new WaitForSeconds(7);
        finishParticle.SetActive(true);
        yield return new WaitForSeconds(2);
        finishParticle.SetActive(false);
        _soundController.PlayDoneEffectSound();

        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true));
        transform.SetParent(stationaryParent.transform);
        _rectTransform.pivot = new Vector2(0.5f, 0.5f);
        // temperatureValue is hidden as the tool leaves the machine.
        temperatureValue.SetActive(false);
        iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeed, "islocal", true, "easetype", iTween.EaseType.linear));
        // Swaps back to the tray sprite at its native size before the tray image is shown again.
        imgOfTool.sprite = spriteOfStationaryTool;
        imgOfTool.SetNativeSize();
        imgOfTool.enabled = true;
        movingTool.SetActive(false);
        _boxCollider2D.enabled = false;
        yield return new WaitForSeconds(MyConstants.moveBackSpeed);
        // After moveBackSpeed seconds the machine slides to local (-771, -53, 0) over 1 s while
        // NextTool is called.
        iTween.MoveTo(temperatureMachine.gameObject, iTween.Hash("position", new Vector3(-771, -53, 0), "time", 1, "islocal", true));
        _tweenScaleOfTool.enabled = false;
        _gameplayCommonManager.NextTool();

    }

    private IEnumerator reset()
    {
        yield return new WaitForSeconds(0.7f);
        GetComponent<Image>().raycastTarget = true;
    }



}
