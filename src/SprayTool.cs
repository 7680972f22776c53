/*
 * Runs a one-use spray tool that the player drags from a tray onto an object tagged
 * "SprayCollider". Dragging follows the pointer only after ObjectBeginDrag has set isBegin.
 * Releasing without a hit sends the tool back to its resting spot and re-enables raycasts 0.7 s
 * later. A hit snaps the tool beside the target and hands control to MoveBackE, which sprays three
 * times, destroys the target, shows a finish effect, returns the tool and calls the manager's
 * NextTool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SprayTool : MonoBehaviour
{
    SoundController _soundController;

    GameplayMainManager _gameplayMainManager;

    public GameObject moveableParent, stationaryParent;
    /// <summary>
    /// Cleared when MoveBackE starts and never set back to true in this class, so after one spray
    /// every drag and pointer-up branch is skipped.
    /// </summary>
    bool canMove = true;
    Image imgOfTool;
    Sprite spriteOfMovableTool;
    Sprite spriteOfStationaryTool;
    Sprite spriteOfMovableTool2;
    Vector2 moveRectSize = new Vector2(422.0f, 494.0f);
    Vector2 stationaryRectSize = new Vector2(209, 176.0f);
    /// <summary>
    /// Local position captured in Start. Both return paths tween back to it after reparenting to
    /// stationaryParent, so it is read in that parent's space.
    /// </summary>
    Vector3 stationartyPos;
    RectTransform _rectTransform;
    BoxCollider2D _boxCollider2D;

    public GameObject finishParticle;

    private int character;

    TweenScale _tweenScaleOfTool;

    public GameObject hint;

    void Start()
    {
        _tweenScaleOfTool = GetComponent<TweenScale>();
        
        _soundController = FindObjectOfType<SoundController>();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();

        imgOfTool = GetComponent<Image>();
        // Sprites are loaded by Resources path. The two movable sprites are swapped in MoveBackE
        // to animate each spray burst.
        spriteOfMovableTool = Resources.Load<Sprite>("Gameplay/ToolsMove/5");
        spriteOfStationaryTool = Resources.Load<Sprite>("Gameplay/Tray/5");
        spriteOfMovableTool2 = Resources.Load<Sprite>("Gameplay/ToolsMove/5-1");

        _rectTransform = GetComponent<RectTransform>();
        _boxCollider2D = GetComponent<BoxCollider2D>();

        stationartyPos = transform.localPosition;
    }

    public void EnableTween() {
        _tweenScaleOfTool.enabled = true;
    }    
    public GameObject sprayParticle;

    void Update()
    {      
        
    }

    public void ObjectPointerDown()
    {
      
    }


    public void ObjectPointerUp() {
        // Only a release that did not land on a target reaches this branch. The collider is
        // switched off so the tool cannot trigger while it slides home.
        if(canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            transform.SetParent(stationaryParent.transform);
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
            imgOfTool.sprite = spriteOfStationaryTool;
            imgOfTool.SetNativeSize();
            _boxCollider2D.enabled = false;
            _tweenScaleOfTool.enabled = true;
            hint.SetActive(false);
        }        
        // Runs whether or not the branch above ran, so side-tool raycasts are always blocked here
        // until reset turns them back on.
        GameplayMainManager.Instance.disableSideToolRaycasts();
        StartCoroutine(reset());
    }

    public void ObjectBeginDrag() {
        if(canMove && !GameplayMainManager.Instance.sideToolCollide)
        {
            GameplayMainManager.Instance.disableSideToolRaycasts();
            // Stops the dragged image from catching UI raycasts while it sits under the pointer.
            // reset turns this back on after a release.
            GetComponent<Image>().raycastTarget = false;
            _soundController.PlayButtonTapSound();
            // The z of 10 puts the converted point 10 units in front of the main camera, so the
            // tool lands under the cursor.
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
            imgOfTool.sprite = spriteOfMovableTool;
            imgOfTool.SetNativeSize();
            _rectTransform.pivot = new Vector2(0.5f, 0.5f);
            // The collider is live only while dragging. That is what lets OnTriggerEnter2D detect
            // the spray target.
            _boxCollider2D.enabled = true;
            _tweenScaleOfTool.enabled = false;
            transform.localScale = Vector3.one;
            hint.SetActive(true);
            // isBegin lets ObjectDrag run, so a drag whose begin was rejected does not move the
            // tool.
            isBegin = true;
        }
    }
    bool isBegin = false;
    public void ObjectDrag() {
        if(canMove && isBegin && !GameplayMainManager.Instance.sideToolCollide)
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
    }


    public void ObjectEndDrag() {
      
    }

    GameObject otherGO;
    private void OnTriggerEnter2D(Collider2D other) {
        // The tag is the only check, so any object tagged "SprayCollider" starts the spray
        // sequence.
        if(other.gameObject.tag == "SprayCollider")
        {            
            _gameplayMainManager.toolSelected = true;
            // Kept so MoveBackE can destroy the target after spraying.
            otherGO = other.gameObject;                
            transform.SetParent(moveableParent.transform);
            hint.SetActive(false);
            // The target is offset by +73 in x and -110 in y and used as a local position under
            // moveableParent. For example, a target at (100, 200, 0) sends the tool to (173, 90,
            // 0) over 0.3 s.
            iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(other.transform.localPosition.x + 73, other.transform.localPosition.y - 110, other.transform.localPosition.z), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
            iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, 330), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));                
            // Disabled straight away so a second trigger entry cannot start another MoveBackE.
            _boxCollider2D.enabled = false;
            StartCoroutine(MoveBackE());
        }
    }

    /// <summary>
    /// Timeline: a 0.5 s wait, then three 1 s cycles (sound, sprite swap, particle burst), then
    /// destroy the target and show the finish particle for 2 s. After that the tool rotates back to
    /// 0, returns home and waits moveBackSpeedMain. In total that is about 5.5 s plus
    /// moveBackSpeedMain before NextTool.
    /// </summary>
    IEnumerator MoveBackE() {
        canMove = false;
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < 3; i++)
        {
            _soundController.PlaySpraySound();
            imgOfTool.sprite = spriteOfMovableTool;
            yield return new WaitForSeconds(0.5f);
            imgOfTool.sprite = spriteOfMovableTool2;
            sprayParticle.GetComponent<ParticleSystem>().Play();
            yield return new WaitForSeconds(0.5f);
        }        
        Destroy(otherGO.gameObject);
        sprayParticle.SetActive(false);
        finishParticle.SetActive(true);
        yield return new WaitForSeconds(2.0f);
        finishParticle.SetActive(false);
        imgOfTool.sprite = spriteOfStationaryTool;
        imgOfTool.SetNativeSize();
        iTween.RotateTo(this.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 0.5f, "islocal", true));                   
        this.transform.SetParent(stationaryParent.transform);
        _rectTransform.pivot = new Vector2(0.5f, 0.5f);
        iTween.MoveTo(this.gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
        // Waits for the move tween's duration so the done sound and NextTool follow the tool's
        // arrival.
        yield return new WaitForSeconds(MyConstants.moveBackSpeedMain);
        _boxCollider2D.enabled = false;
        _soundController.PlayDoneEffectSound();
        _tweenScaleOfTool.enabled = false;
        _gameplayMainManager.NextTool();       
    }

    /// <summary>
    /// The 0.7 s delay keeps the tool and the side tools from taking input while the return tween
    /// starts.
    /// </summary>
    IEnumerator reset() { 
        yield return new WaitForSeconds(0.7f);
        GetComponent<Image>().raycastTarget = true;
        GameplayMainManager.Instance.enableSideToolRaycasts();
    }

}
