/*
 * Drag-and-press tool for the step where the manager's processedTool equals 4. Beginning a drag
 * hides the tray image, shows movingTool and carries the tool under the pointer; a release without
 * a hit sends it back to its tray spot. Entering a collider tagged StethoToolCollider parents the
 * tool to that collider, shows stethoMachine and switches to press mode, where each pointer
 * release turns the machine's needle by -45 degrees, at most once per 0.4 s. After more than five
 * presses, MoveBackE plays the finish effect, returns the tool, slides the machine away and calls
 * NextTool.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StethoTool : MonoBehaviour
{
    private SoundController _soundController;
    private GameplayCommonManager _gameplayCommonManager;

    public GameObject moveableParent;
    public GameObject stationaryParent;

    #region Private Fields

    #region Used In Update()

    private float lastStep;
    private float currentTime;
    private float warn;

    #endregion Used In Update()

    private Image imgOfTool;
    private Sprite spriteOfMovableTool;
    private Sprite spriteOfMovableTool2;
    private Sprite spriteOfStationaryTool;
    private Vector3 stationartyPos;
    private RectTransform _rectTransform;
    private BoxCollider2D _boxCollider2D;
    public GameObject stethoMachine;
    public GameObject finishParticle;
    private int character;
    private TweenScale _tweenScaleOfTool;
    /// <summary>
    /// Set when the tool enters the StethoToolCollider. Together with canMove being false, it puts
    /// the pointer handlers into press mode.
    /// </summary>
    private bool isCollided;
    /// <summary>
    /// Counts accepted presses. The sixth one sets toolProcessed and starts MoveBackE.
    /// </summary>
    private int pressCount;
    /// <summary>
    /// Set once pressing is done, so any further presses are ignored while MoveBackE runs.
    /// </summary>
    private bool toolProcessed;
    public GameObject niddleOfStethoMachine;
    public GameObject hint4;
    private bool isBegin;
    #endregion Private Fields





    /// <summary>
    /// Shown in place of this tool's own image while it is carried or attached. Its first child
    /// shows while the pointer is held down in press mode.
    /// </summary>
    public GameObject movingTool;

    #region Constant Variables

    private bool canMove = true;
    private float timeBetweenSteps = 0.5f;
    private Vector2 moveRectSize = new Vector2(422f, 494f);
    private Vector2 stationaryRectSize = new Vector2(209f, 176f);

    private int rotationValue = -1;
    /// <summary>
    /// Cleared by each accepted press and restored by EnablePress 0.4 s later, matching the
    /// needle's 0.4 s rotation.
    /// </summary>
    private bool canPress = true;

    #endregion Constant Variables

    private void Start()
    {
        _tweenScaleOfTool = GetComponent<TweenScale>();
        _soundController = FindObjectOfType<SoundController>();
        _gameplayCommonManager = FindObjectOfType<GameplayCommonManager>();
        StartCoroutine(LateRefrenceAssignerE());

        character = MyUtils.GetInt(MyConstants.SELECTED_CHARACTER);
        imgOfTool = GetComponent<Image>();

        spriteOfMovableTool = Resources.Load<Sprite>("Common/bp");

        spriteOfStationaryTool = Resources.Load<Sprite>("Common/tray-bp");

        spriteOfMovableTool2 = Resources.Load<Sprite>("Common/bp-1");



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
        // Press mode only: hides the tool image, shows movingTool with its own image hidden and
        // its first child visible, and plays the check sound.
        if (!canMove && isCollided && !toolProcessed)
        {

            imgOfTool.enabled = false;
            movingTool.SetActive(true);
            _soundController.PlayBP_CheckSound();
            movingTool.GetComponent<Image>().enabled = false;
            movingTool.transform.GetChild(0).gameObject.SetActive(true);

        }
    }

    public void ObjectPointerUp()
    {
        currentTime = Time.time;

        // In press mode, a release restores movingTool's image, hides the child and turns the
        // needle. canPress drops repeats within 0.4 s.
        if (!canMove && isCollided && !toolProcessed && canPress)
        {
            movingTool.GetComponent<Image>().enabled = true;
            movingTool.transform.GetChild(0).gameObject.SetActive(false);
            canPress = false;
            pressCount++;

            // RotateAdd is relative, so each press adds -45 degrees to the needle's current angle.
            // Six presses give -270 degrees in total.
            iTween.RotateAdd(niddleOfStethoMachine.gameObject, iTween.Hash("z", -45, "time", 0.4f, "islocal", true));
            Invoke("EnablePress", 0.4f);
            // pressCount > 5 first holds on the sixth press; presses one to five only turn the
            // needle.
            if (pressCount > 5)
            {
                toolProcessed = true;
                StartCoroutine(MoveBackE());
            }
        }
        else if (canMove && _gameplayCommonManager.processedTool == 4)
        {
            transform.SetParent(stationaryParent.transform);
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", 0.4f, "islocal", true));
            imgOfTool.enabled = true;
            movingTool.SetActive(false);
            _boxCollider2D.enabled = false;
            hint4.SetActive(false);
            _tweenScaleOfTool.enabled = true;


        }

        // Runs after every release and restores raycasts on the tool image after 0.7 s.
        StartCoroutine(reset());
        lastStep = currentTime;
    }
    void EnablePress()
    {
        canPress = true;
    }
    #region Functions That Used When Option BeginDrag, Drag And EndDrag Are Selected In The Moving Prefab

    public void ObjectBeginDrag()
    {
        if (canMove && _gameplayCommonManager.processedTool == 4)
        {
            // With raycastTarget off, the carried image stops blocking UI raycasts until reset
            // restores it.
            GetComponent<Image>().raycastTarget = false;
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
            imgOfTool.enabled = false;
            movingTool.SetActive(true);
            _boxCollider2D.enabled = true;
            hint4.SetActive(true);
            _tweenScaleOfTool.enabled = false;
            transform.localScale = Vector3.one;
            isBegin = true;
        }
    }
    public void ObjectDrag()
    {
        if (canMove && _gameplayCommonManager.processedTool == 4 && isBegin)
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
        if (other.gameObject.tag == "StethoToolCollider")
        {
            // Parenting to the collider makes the fixed local offset (-100, 0, 0) relative to it.
            // Clearing canMove ends drag handling.
            transform.SetParent(other.transform);
            canMove = false;
            isCollided = true;
            hint4.SetActive(false);
            stethoMachine.SetActive(true);
            // Disabling the target's collider keeps a second entry from re-running this setup.
            other.GetComponent<BoxCollider2D>().enabled = false;
            transform.localPosition = new Vector3(-100, 0, 0);
            iTween.RotateTo(gameObject, iTween.Hash("z", 0, "time", 0.1f, "islocal", true));
            _soundController.PlayPuttingTeethBackSound();
        }
    }

    private IEnumerator PopE()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.13f);
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.13f);
    }

    private IEnumerator MoveBackE()
    {
        finishParticle.SetActive(true);
        // The particles play for 3 s before the tool starts its return.
        yield return new WaitForSeconds(3);
        finishParticle.SetActive(false);
        _soundController.PlayDoneEffectSound();
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true));
        transform.SetParent(stationaryParent.transform);

        iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeed, "islocal", true));
        imgOfTool.enabled = true;
        movingTool.gameObject.SetActive(false);
        _boxCollider2D.enabled = false;
        // The wait gives the return tween its moveBackSpeed seconds before the machine slides to
        // local x 450 and the next tool begins.
        yield return new WaitForSeconds(MyConstants.moveBackSpeed);
        iTween.MoveTo(stethoMachine.gameObject, iTween.Hash("x", 450, "time", 1, "islocal", true));
        int ran = Random.Range(0, 2);
        _tweenScaleOfTool.enabled = false;
        _gameplayCommonManager.NextTool();

    }

    private IEnumerator reset()
    {
        yield return new WaitForSeconds(0.7f);
        GetComponent<Image>().raycastTarget = true;
    }



}
