/*
 * Runs a water-suction tool. Once dragged onto "MouthWaterCollider", it parks at a fixed spot and
 * tilts, then alternates two sprites while the mouth water scales down to nothing. After that it
 * returns to its tray and resets the water through the manager. During the sequence it sets the
 * manager's toolSelected and sideToolCollide flags, which block its own dragging and the tweezer
 * tools' drag and return.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WaterMouthTool : MonoBehaviour
{

SoundController _soundController;
    GameplayMainManager _gameplayMainManager;

    public GameObject moveableParent, stationaryParent;
    /// <summary>
    /// Starts true, so unlike the tweezers this tool is draggable without EnableTween; it is
    /// cleared only while the suction sequence runs.
    /// </summary>
    bool canMove=true;
    Image imgOfTool;
    Sprite spriteOfMovableTool, spriteOfStationaryTool, spriteAnim1, spriteAnim2;
    Vector3 stationartyPos;
    RectTransform _rectTransform;
    BoxCollider2D _boxCollider2D;
    public GameObject finishParticle;
    public GameObject mouthWaterGO;

    Vector2  stationaryRectSize = new Vector2(209f,176f);
    TweenScale _tweenScaleOfTool;

    void Start()
    {

        _tweenScaleOfTool = GetComponent<TweenScale>();
      _soundController = FindObjectOfType<SoundController>();
      
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();
        imgOfTool = GetComponent<Image>();

        spriteOfMovableTool = Resources.Load<Sprite>("Gameplay/ToolsMove/13Animation/13");
        // Moving and resting sprites come from the same resource path.
        spriteOfStationaryTool = Resources.Load<Sprite>("Gameplay/ToolsMove/13Animation/13");
        spriteAnim1=Resources.Load<Sprite>("Gameplay/ToolsMove/13Animation/13-1");
        spriteAnim2=Resources.Load<Sprite>("Gameplay/ToolsMove/13Animation/13-2");
        
        _rectTransform = GetComponent<RectTransform>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
        stationartyPos= transform.localPosition;
        
    }

    public void EnableTween(){
        _tweenScaleOfTool.enabled=true;

    }

    void Update()
    {
     }
    public void ObjectPointerDown()
    {
        

    }
    public void ObjectPointerUp()
    {
        if(canMove)
        {
        transform.SetParent(stationaryParent.transform);
        // Uses the same pivot as ObjectBeginDrag, so switching states does not shift the image
        // around its anchor.
        _rectTransform.pivot=new Vector2(.29f,.65f);
        iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
        imgOfTool.sprite=spriteOfStationaryTool;
        
        imgOfTool.SetNativeSize();
        _boxCollider2D.enabled=false;
        }

        // Runs on every release, restoring the raycast target 0.7 seconds later even if the return
        // was skipped.
        StartCoroutine(reset());
    }
    public void ObjectBeginDrag()
    {
        // toolSelected is set by the tweezers on pickup and by this tool's own sequence, and
        // either one blocks dragging here.
        if(canMove && !_gameplayMainManager.toolSelected)
        {
        GetComponent<Image>().raycastTarget=false;
        
       
            transform.position=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,10f)); //instead of IBeginDrag
          
                imgOfTool.sprite=spriteOfMovableTool;
                imgOfTool.SetNativeSize();
               
                _rectTransform.pivot=new Vector2(.29f,.65f);
                
         
            _boxCollider2D.enabled=true;
        
            transform.localScale=Vector3.one;
        }
    }
    public void ObjectDrag()
    {
        if(canMove && !_gameplayMainManager.toolSelected)
        {
        transform.position=Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,10f)); //instead of IBeginDrag
        }

    }
    public void ObjectEndDrag()
    {
    }
    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.tag == "MouthWaterCollider")
        {
            canMove=false;
            _gameplayMainManager.toolSelected=true;
            transform.SetParent(moveableParent.transform);
            // Moves the tool to a fixed local spot and tilts it 24 degrees over one second, under
            // moveableParent.
            iTween.MoveTo(gameObject, iTween.Hash("position",new Vector3(240f,-180f, 0f), "time", 1f, "islocal", true));
            iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f,0f, 24f), "time", 1f, "islocal", true));

            // While true, the tweezer tools refuse to begin a drag or return on release, until
            // MoveBackE clears it.
            GameplayMainManager.Instance.sideToolCollide = true;
            StartCoroutine(MoveBackE());
            

            
        }
    }
    IEnumerator MoveBackE()
    {
         _soundController.PlayWaterSuckingSound();
        canMove=false;
         yield return new WaitForSeconds(1f);
        
        // The five-second linear shrink runs alongside the sprite loop below.
        iTween.ScaleTo(mouthWaterGO.gameObject, iTween.Hash("scale", new Vector3(0f,0f, 0f), "time", 5f, "islocal", true,"easeType",iTween.EaseType.linear));
         
         // Eight cycles of 0.2 plus 0.2 seconds give 3.2 seconds of animation, so the sound stops
         // while the water tween still has about 1.8 seconds left.
         for(int i=0;i<8;i++)
         {
             imgOfTool.sprite=spriteAnim1;
        yield return new WaitForSeconds(0.2f);
        imgOfTool.sprite=spriteAnim2;
         yield return new WaitForSeconds(0.2f);

         }
         
        _soundController.StopWaterSuckingSound();
        imgOfTool.sprite=spriteOfStationaryTool;
        yield return new WaitForSeconds(2f);
       finishParticle.SetActive(true);
        yield return new WaitForSeconds(3f);
        finishParticle.SetActive(false);
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f,0f, 0f), "time", 0.5f, "islocal", true));
        transform.SetParent(stationaryParent.transform);
        imgOfTool.sprite=spriteOfStationaryTool;
        imgOfTool.SetNativeSize();
       
        iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time",  MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));

        yield return new WaitForSeconds(1f);
        // The collider stays off for one second and comes back on together with canMove.
        _boxCollider2D.enabled=false;
        yield return new WaitForSeconds(1f);
        canMove=true;
        _boxCollider2D.enabled=true;
            
        // The water is reset and the shared flags are cleared only at the very end, so other tools
        // stay blocked for the whole sequence.
        _gameplayMainManager.ResetMouthWater();
        _gameplayMainManager.toolSelected = false;
        GameplayMainManager.Instance.sideToolCollide = false;
        StartCoroutine(reset());



    }

    /// <summary>
    /// Restores pointer input on this image after 0.7 seconds; started both on release and at the
    /// end of MoveBackE.
    /// </summary>
    IEnumerator reset()
    {
   
        yield return new WaitForSeconds(.7f);
        GetComponent<Image>().raycastTarget=true;
    }
}
