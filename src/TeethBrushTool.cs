/*
 * Runs a toothbrush tool with two phases. The first pointer-down opens the toothpaste panel, and 4
 * s later SetToothpaste clears isFirst, which unlocks dragging. While dragged over
 * "TeethYellownessCollider" objects, the brush switches sprite and plays a looping brush sound.
 * The sound stops 1 s after leaving unless the brush has re-entered by then. Each OneTeethProcess
 * call pauses the collider for 1 s and counts a tooth; once the count passes 3, MoveBackE returns
 * the brush and calls NextTool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeethBrushTool : MonoBehaviour
{
    SoundController _soundController;

    GameplayMainManager _gameplayMainManager;

    public GameObject moveableParent, stationaryParent;
    /// <summary>
    /// Public and set true by EnableTween and by OneTeethProcessE. MoveBackE clears it.
    /// </summary>
    public bool canMove;
    Image imgOfTool;
    Sprite spriteOfMovableTool;
    Sprite spriteOfStationaryTool;
    Sprite spriteOfMovableTool2;
    Vector2 moveRectSize = new Vector2(422.0f, 494.0f);
    Vector2 stationaryRectSize = new Vector2(209, 176.0f);
    Vector3 stationartyPos;
    RectTransform _rectTransform;
    BoxCollider2D _boxCollider2D;

    public GameObject finishParticle;

    private int character;

    TweenScale _tweenScaleOfTool;

    /// <summary>
    /// True until SetToothpaste runs. While true, pointer-down opens the toothpaste panel, and drag
    /// and release are ignored.
    /// </summary>
    bool isFirst = true;

    /// <summary>
    /// Tracks whether the brush is still inside a yellowness collider. ParticleDisableE uses it so
    /// a quick exit and re-entry does not cut the sound.
    /// </summary>
    bool isCollidedWithTeeth = false;

    /// <summary>
    /// Counted by OneTeethProcessE; the fourth call is the first to exceed 3 and finish the tool.
    /// </summary>
    int processedTeethCount = 0;

    public GameObject toothPastePanel;

    void Start()
    {
        _tweenScaleOfTool = GetComponent<TweenScale>();
        
        _soundController = FindObjectOfType<SoundController>();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();

        imgOfTool = GetComponent<Image>();
        spriteOfMovableTool = Resources.Load<Sprite>("Gameplay/ToolsMove/3");
        spriteOfStationaryTool = Resources.Load<Sprite>("Gameplay/Tray/3-1");
        spriteOfMovableTool2 = Resources.Load<Sprite>("Gameplay/ToolsMove/3-1");

        _rectTransform = GetComponent<RectTransform>();
        _boxCollider2D = GetComponent<BoxCollider2D>();

        stationartyPos = transform.localPosition;
    }

    public void EnableTween() {
        _tweenScaleOfTool.enabled = true;
        canMove = true;
    }
    public GameObject sprayParticle;

    void Update()
    {        
    }

    public void ObjectPointerDown()
    {
        // Requires EnableTween to have set canMove. The tween is stopped so the tool holds still
        // while the panel shows.
        if(isFirst && canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            _gameplayMainManager.toolSelected = true;
            toothPastePanel.SetActive(true);
            _soundController.PlayButtonTapSound();
            _soundController.PlayPopupWooshSound();
            _gameplayMainManager.DisableGreenOxygen();
            _tweenScaleOfTool.enabled = false;
            // isFirst stays true for these 4 s, so dragging cannot start until the toothpaste step
            // has had time to play.
            Invoke("SetToothpaste", 4.0f);
        }
    }

    void SetToothpaste(){
        isFirst = false;
        imgOfTool.sprite = spriteOfStationaryTool;
    }

    public void ObjectPointerUp() {
        // Like SprayTool's release, but gated on isFirst. It does not touch the side-tool
        // raycasts.
        if(canMove && !isFirst && !GameplayMainManager.Instance.sideToolCollide)
        {
            transform.SetParent(stationaryParent.transform);
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
            imgOfTool.sprite = spriteOfStationaryTool;
            imgOfTool.SetNativeSize();
            _boxCollider2D.enabled = false;
            _tweenScaleOfTool.enabled = true;
        }        
        StartCoroutine(reset());
    }

    public void ObjectBeginDrag() {
        if(canMove && !isFirst && !GameplayMainManager.Instance.sideToolCollide)
        {
            GetComponent<Image>().raycastTarget = false;
            // The z of 10 puts the point 10 units in front of the main camera, under the cursor.
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
            imgOfTool.sprite = spriteOfMovableTool;
            imgOfTool.SetNativeSize();
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
            _boxCollider2D.enabled = true;
            _tweenScaleOfTool.enabled = false;
            transform.localScale = Vector3.one;
            isBegin = true;
        }
    }
    bool isBegin = false;
    public void ObjectDrag() {
        if(canMove && !isFirst && isBegin)
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
    }


    public void ObjectEndDrag() {
      
    }

    public void OneTeethProcess(){
        StartCoroutine(OneTeethProcessE());
    }

    IEnumerator OneTeethProcessE(){
        // Switching the collider off for 1 s stops the same contact from re-triggering straight
        // after a tooth is counted.
        _boxCollider2D.enabled = false;
        yield return new WaitForSeconds(1);
        _boxCollider2D.enabled = true;
        canMove = true;
        processedTeethCount++;
        
        Debug.Log("processed "+processedTeethCount);
        // Counts 1 to 3 do nothing more; at 4 the brush goes home, and reset restores its raycast
        // target.
        if(processedTeethCount > 3){
            StartCoroutine(MoveBackE());
            StartCoroutine(reset());
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.tag == "TeethYellownessCollider")
        {
            // The brush moves under moveableParent on contact; MoveBackE later puts it back under
            // stationaryParent.
            transform.SetParent(moveableParent.transform);
            isCollidedWithTeeth = true;
            imgOfTool.sprite = spriteOfMovableTool2;
            // Checked so re-entering a collider does not restart a sound that is already playing.
            if(!_soundController._teethBrush.isPlaying)
                _soundController.PlayTeethBrushSound();
        }
    }

    private void OnTriggerExit2D(Collider2D other) {
        if(other.gameObject.tag == "TeethYellownessCollider"){
            isCollidedWithTeeth = false;
            // Waits 1 s before deciding to stop the sound, so brief gaps between colliders keep it
            // playing.
            StartCoroutine(ParticleDisableE());
        }
    }

    IEnumerator ParticleDisableE(){
        yield return new WaitForSeconds(1);
        if(!isCollidedWithTeeth){
            _soundController.StopTeethBrushSound();
        }
    }

    IEnumerator MoveBackE() {
        canMove = false;
        // Rotation, reparenting and the move tween start together; the wait below covers the move
        // time before the done sound and NextTool.
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true));                   
        this.transform.SetParent(stationaryParent.transform);
        _rectTransform.pivot = new Vector2(0.5f, 0.5f);
        imgOfTool.sprite = spriteOfStationaryTool;
        iTween.MoveTo(this.gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
        imgOfTool.SetNativeSize();
        _boxCollider2D.enabled = false;
        yield return new WaitForSeconds(MyConstants.moveBackSpeedMain);
        _soundController.PlayDoneEffectSound();
        _tweenScaleOfTool.enabled = false;
        _soundController.StopTeethBrushSound();
        _gameplayMainManager.NextTool();       
    }

    IEnumerator reset() { 
        yield return new WaitForSeconds(0.7f);
        GetComponent<Image>().raycastTarget = true;
    }

}
