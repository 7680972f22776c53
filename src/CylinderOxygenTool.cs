/*
 * Oxygen cylinder tool that can be used again after it finishes. A drag that touches an
 * "OxygenCylinderCollider" locks the tool onto the target and sets toolSelected and
 * sideToolCollide, which hold off other tools; it then starts MoveBackE. That routine pulses the
 * scale, runs the oxygen particles for 7 s and the finish effect for 3 s, and returns the tool to
 * its tray. One second later it clears both flags and re-enables dragging.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CylinderOxygenTool : MonoBehaviour
{

    SoundController _soundController;
    GameplayMainManager _gameplayMainManager;
    public GameObject moveableParent;
    public GameObject stationaryParent;
    /// <summary>
    /// Starts true, so the tool can be dragged before EnableTween, which here only starts the scale
    /// pulse.
    /// </summary>
    bool canMove = true;
    private Vector2 stationaryRectSize = new Vector2(209f, 176f);
    Image imgOfTool;
    Sprite spriteOfMovableTool;
    Sprite spriteOfStationaryTool;
    Vector3 stationartyPos;
    RectTransform _rectTransform;
    BoxCollider2D _boxCollider2D;
    public GameObject finishParticle;
    public GameObject oxygenParticles;
    TweenScale _tweenScaleOfTool;
    // Start is called before the first frame update
    void Start()
    {
        _tweenScaleOfTool = GetComponent<TweenScale>();
        _soundController = FindObjectOfType<SoundController>();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();
        imgOfTool = GetComponent<Image>();
        spriteOfMovableTool = Resources.Load<Sprite>("Gameplay/ToolsMove/14");
        spriteOfStationaryTool = Resources.Load<Sprite>("Gameplay/ToolsMove/15");
        _rectTransform = GetComponent<RectTransform>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
        stationartyPos = transform.localPosition;
    }

    public void EnableTween()
    {
        _tweenScaleOfTool.enabled = true;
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
        if (canMove)
        {
            transform.SetParent(stationaryParent.transform);
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
            imgOfTool.sprite = spriteOfStationaryTool;
            imgOfTool.SetNativeSize();
            _boxCollider2D.enabled = false;
        }
        // Runs on every release, including while the tool is parked on the target. It restores
        // only this tool's raycast, not the side tools'.
        StartCoroutine(reset());
    }

    public void ObjectBeginDrag()
    {
        // Gated on toolSelected rather than sideToolCollide, so dragging is refused while
        // BracesTimer or another tool holds that flag.
        if (canMove && !_gameplayMainManager.toolSelected)
        {
            GetComponent<Image>().raycastTarget = false;
            _soundController.PlayButtonTapSound();
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
            imgOfTool.sprite = spriteOfMovableTool;
            imgOfTool.SetNativeSize();
            // Pivot near the top, so the pointer holds the upper part of the cylinder.
            _rectTransform.pivot = new Vector2(0.5f, 0.8f);

            _boxCollider2D.enabled = true;
            transform.localScale = new Vector3(1, 1, 1);
        }
    }

    public void ObjectDrag()
    {
        if (canMove && !_gameplayMainManager.toolSelected)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
        }
    }
    public void ObjectEndDrag()
    {
    }


    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "OxygenCylinderCollider")
        {
            // Clearing canMove here makes the following release skip the return tween, so the tool
            // stays on the target until MoveBackE moves it.
            canMove = false;
            _gameplayMainManager.toolSelected = true;
            transform.SetParent(moveableParent.transform);
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(other.transform.localPosition.x, other.transform.localPosition.y, other.transform.localPosition.z), "time", 0.5f, "islocal", true));
            StartCoroutine(MoveBackE());
            GameplayMainManager.Instance.sideToolCollide = true;
        }
    }
    IEnumerator MoveBackE()
    {
        // Each 0.15 s scale tween is followed after only 0.13 s by the next step, so the pulse
        // takes about 0.3 s in total.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.13f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.0f, 1f, 1f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.13f);
        _soundController.PlayOxygenMaskSound();
        canMove = false;
        oxygenParticles.SetActive(true);
        // Timeline from the hit: about 0.26 s of pulse, 7 s of oxygen, 3 s of finish effect, then
        // the 1 s wait below, roughly 11.3 s before the flags clear.
        yield return new WaitForSeconds(7);
        oxygenParticles.SetActive(false);
        finishParticle.SetActive(true);

        yield return new WaitForSeconds(3);
        finishParticle.SetActive(false);
        _soundController.StopOxygenMaskSound();
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true));
        transform.SetParent(stationaryParent.transform);

        imgOfTool.sprite = spriteOfStationaryTool;
        imgOfTool.SetNativeSize();
        _rectTransform.pivot = new Vector2(0.5f, 0.5f);
        iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        // The flags are cleared 1 s after the tray tween starts, whatever
        // MyConstants.moveBackSpeedMain is.
        _boxCollider2D.enabled = false;
        _soundController.PlayDoneEffectSound();
        _gameplayMainManager.toolSelected = false;
        canMove = true;
        GameplayMainManager.Instance.sideToolCollide = false;
    }

    IEnumerator reset()
    {
        yield return new WaitForSeconds(0.7f);
        GetComponent<Image>().raycastTarget = true;
    }
}
