/*
 * Drives a syringe tool that is injected twice. EnableTween, sent by GameplayMainManager.NextTool,
 * arms it. Dragging swaps the stationary graphic for the moving one and zooms the mouth in.
 * Touching an object tagged InjectionCollider snaps the syringe into place. A pointer press then
 * runs the injection, which fills the syringe image, destroys the target and returns the tool.
 * After the second target, it hands control back through NextTool. Otherwise it re-arms itself for
 * the next injection.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class InjectionTool : MonoBehaviour
{

    SoundController _soundController;
    GameplayMainManager _gameplayMainManager;
    public GameObject moveableParent;
    public GameObject stationaryParent;
    bool canMove;
    Vector3 stationartyPos;
    BoxCollider2D _boxCollider2D;
    public GameObject finishParticle;
    int character;

    TweenScale _tweenScaleOfTool;
    public GameObject hint;
    GameObject otherGO;
    public GameObject stationaryGO;
    public GameObject moveableGO;
    /// <summary>
    /// Incremented on each InjectionCollider contact rather than on each finished injection.
    /// </summary>
    int count;
    Image imgOfOther;
    public GameObject injectionHandle;

    Image imgOfSyrum;
    public GameObject syrumGO;
    float fillAmountSyrum;

    bool isCollided;
    bool isPressed;
    bool isBegin;

    void Start()
    {
        _tweenScaleOfTool = GetComponent<TweenScale>();
        _soundController = FindObjectOfType<SoundController>();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();
        _boxCollider2D = GetComponent<BoxCollider2D>();

        // The local position at Start is where the syringe returns after a drag or an injection.
        stationartyPos = transform.localPosition;
        imgOfSyrum = syrumGO.GetComponent<Image>();

    }

    public void EnableTween()
    {
        _tweenScaleOfTool.enabled = true;
        canMove = true;
    }

    void Update()
    {

    }

    public void ObjectPointerDown()
    {
        // isPressed blocks repeat presses from starting a second injection while one is running.
        if (isCollided && !isPressed)
        {
            isPressed = true;

            // CHARACTER_INT 1 or 3 plays the boy cry, and any other value plays the girl cry.
            if (MyConstants.CHARACTER_INT == 1 || MyConstants.CHARACTER_INT == 3)
            {
                SoundController._instance.PlayBoyOuch();
            }
            else
            {
                SoundController._instance.PlayGirlOuch();
            }

            StartCoroutine(MoveBackE());
        }
    }

    public void ObjectPointerUp()
    {
        // Once the syringe has locked onto a target, canMove is false, so releasing the pointer
        // leaves it in place.
        if (canMove && !GameplayMainManager.Instance.sideToolCollide)
        {

            transform.SetParent(stationaryParent.transform);
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
            moveableGO.SetActive(false);
            stationaryGO.SetActive(true);
            _boxCollider2D.enabled = false;
            _tweenScaleOfTool.enabled = true;
            hint.SetActive(false);
            _gameplayMainManager.ZoomOutMouth();
        }

        // The side tools are blocked here and re-enabled by reset after 0.7 s, so they stay off
        // briefly after any release.
        GameplayMainManager.Instance.disableSideToolRaycasts();

        StartCoroutine(reset());
    }

    public void ObjectBeginDrag()
    {
        stationaryGO.GetComponent<Image>().raycastTarget = false;
        if (canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            GameplayMainManager.Instance.disableSideToolRaycasts();



            _soundController.PlayButtonTapSound();
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
            stationaryGO.SetActive(false);
            moveableGO.SetActive(true);
            _boxCollider2D.enabled = true;
            _tweenScaleOfTool.enabled = false;
            transform.localScale = Vector3.one;
            hint.SetActive(true);
            isBegin = true;

            // The int overload returns 0 or 1, so the extra sound plays on about half of drags.
            if (Random.Range(0,2) == 1)
            {
                SoundController._instance.PlayNuhuh();
            }

            _gameplayMainManager.ZoomInMouth();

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

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "InjectionCollider")
        {
            _gameplayMainManager.toolSelected = true;
            otherGO = other.gameObject;
            imgOfOther = other.gameObject.GetComponent<Image>();

            transform.SetParent(moveableParent.transform);
            canMove = false;
            isBegin = false;

            // Over one second, moves the syringe to the collider's local position offset by (-47,
            // -76) and tilts it to 330 degrees.
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(other.transform.localPosition.x - 47, other.transform.localPosition.y - 76, other.transform.localPosition.z), "time", 1f, "islocal", true));
            iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 330), "time", 1f, "islocal", true));

            count++;
            // Hides the hint child whose sibling index matches the collider, removing the marker
            // for this target only.
            hint.transform.GetChild(other.transform.GetSiblingIndex()).gameObject.SetActive(false);

            isCollided = true;

            _soundController.PlayPuttingTeethBackSound();

            StartCoroutine(PopE());

            hint.SetActive(false);

            CharacterEyebrow.instance.PainExpression();
        }
    }

    IEnumerator PopE()
    {
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", .15f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.13f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1, 1, 1), "time", .15f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(.13f);

    }

    IEnumerator MoveBackE()
    {
        _soundController.PlayInjectionSound();

        canMove = false;
        imgOfOther.CrossFadeAlpha(0, 2, true);

        // 85 steps of 0.01 fill the syrum image to 0.85 and lower the handle by 85 units. Each
        // step waits 0.02 s, so the fill takes at least 1.7 s.
        for (int i = 0; i < 85; i++)
        {
            fillAmountSyrum += .01f;
            injectionHandle.transform.localPosition = new Vector3(injectionHandle.transform.localPosition.x, injectionHandle.transform.localPosition.y - 1, injectionHandle.transform.localPosition.z);
            imgOfSyrum.fillAmount = fillAmountSyrum;
            yield return new WaitForSeconds(.02f);
        }


        yield return new WaitForSeconds(1f);
        // The target was fading over 2 s while the fill ran. After a further second it is
        // destroyed, so it cannot trigger again.
        Destroy(otherGO.gameObject);
        finishParticle.SetActive(true);
        yield return new WaitForSeconds(2);
        finishParticle.SetActive(false);
        moveableGO.SetActive(false);
        stationaryGO.SetActive(true);

        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", .5f, "islocal", true));
        transform.SetParent(stationaryParent.transform);

        _gameplayMainManager.ZoomOutMouth();

        iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1);
        _boxCollider2D.enabled = false;

        _soundController.PlayDoneEffectSound();
        isCollided = false;
        isPressed = false;
        _tweenScaleOfTool.enabled = false;

        // count reaches 2 on the second target, which finishes this tool. After the first target,
        // the fill and the handle are reset and the syringe is re-armed.
        if (count > 1)
        {            
            canMove = false;
            Debug.Log("Tool done");
            CharacterEyebrow.instance.NormalExpression();
            _gameplayMainManager.NextTool();
        }
        else
        {
            canMove = true;
            imgOfSyrum.fillAmount = 0f;
            fillAmountSyrum = 0f;
            // Puts the handle back at local (0, -46, 0) so the next injection's 85-unit push
            // starts from the same place.
            injectionHandle.transform.localPosition = new Vector3(0,-46,0);
            _gameplayMainManager.toolSelected = false;
            _tweenScaleOfTool.enabled = true;
        }

    }

    IEnumerator reset()
    {
        yield return new WaitForSeconds(.7f);

        // Restores the pointer on the stationary graphic and on the side tools 0.7 s after the
        // last release.
        stationaryGO.GetComponent<Image>().raycastTarget = true;
        GameplayMainManager.Instance.enableSideToolRaycasts();
    }
}
