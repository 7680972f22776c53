/*
 * Reveals this image when an object named "5Teeth" enters its trigger, then plays a short pop. The
 * collider is turned off so the effect happens once. After about 1.26 s the tray slides to x =
 * -615 and the manager's NextTool is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeethAttach : MonoBehaviour
{
    Image imgOfThis;
    BoxCollider2D _boxCollider2D;
    public GameObject tray;
    GameplayMainManager _gameplayMainManager;


    void Start()
    {
        imgOfThis = GetComponent<Image>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
        _gameplayMainManager = FindObjectOfType<GameplayMainManager>();
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.name == "5Teeth"){
            _boxCollider2D.enabled = false;
            imgOfThis.enabled = true;
            StartCoroutine(PopE());
        }
    }

    IEnumerator PopE(){
        // A scale of up to 1.3 and back, each step lasting 0.15 s. The next step starts at 0.13 s,
        // so each tween is replaced before it fully ends.
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.13f);
        iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.0f, 1.0f, 1.0f), "time", 0.15f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.13f);        
        yield return new WaitForSeconds(1);
        // The tray slides 0.5 s in local space; NextTool is called at the same moment, not after
        // the slide.
        iTween.MoveTo(tray.gameObject, iTween.Hash("position", new Vector3(-615.0f, 0, 0), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        _gameplayMainManager.NextTool();
    }
}
