/*
 * Runs a draggable piece that follows the pointer while canMove is true and tweens back to its
 * start when released. Its collider is on only from drag start to release. If it touches an object
 * tagged "TeethAttach" it locks, hides its image, and in career mode tells the manager the game is
 * finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeethAttachBack : MonoBehaviour
{
    Vector3 stationartyPos;
    Image img;
    BoxCollider2D _boxCollider2D;

    GameplayMainManager _gameplayMainManager;

    // Start is called before the first frame update
    void Start()
    {
        // Local start position; ObjectPointerUp tweens back to it in the same local space.
        stationartyPos = transform.localPosition;
        img = GetComponent<Image>();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {        
    }
    bool canMove = true;
    public void ObjectPointerUp(){
        if(canMove)
        {
            // Switching the collider off on release keeps the returning piece from triggering on
            // the way back.
            GetComponent<BoxCollider2D>().enabled = false;
            iTween.MoveTo(gameObject, iTween.Hash("position", stationartyPos, "time", MyConstants.moveBackSpeedMain, "islocal", true, "easetype", iTween.EaseType.linear));
        }
    }

    public void ObjectBeginDrag(){
        if(canMove)
        {
            // Enabled at drag start so OnTriggerEnter2D can fire only while the piece is being
            // carried.
            GetComponent<BoxCollider2D>().enabled = true;        
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }

    public void ObjectDrag(){
        if(canMove)
        {
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));                
        }
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.tag == "TeethAttach"){
            // canMove stays false from here on, so later drag and release calls are ignored.
            canMove = false;
            _boxCollider2D.enabled = false;
            img.enabled = false;
            // Outside career mode nothing further happens here after the piece is hidden.
            if(MyUtils.GetBool(MyConstants.CAREER_MODE)){
                _gameplayMainManager.GameFinished();            
            }            
        }
    }
}
