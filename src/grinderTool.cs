/*
 * The draggable grinder. While canMove is set, BeginDrag swaps the still image for the moving one,
 * turns on the collider and the hint and starts the rotor animation. Drag makes the grinder follow
 * the pointer, and PointerUp tweens it back to returningPos and stops the animation. Touching an
 * object tagged "grinderToolCollider" ends dragging for good. This object is hidden,
 * grinderAnimationGO takes over, and hasCollided on grinderAnimationScript lets its BeginDrag play
 * a cut step. grinderAnimationScript sets isRotorStop to end the rotor loops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class grinderTool : MonoBehaviour {
    public GameObject toolStationaryImage, toolMovableImage;
    public Vector3 returningPos;
    public bool canMove;
    public TweenScale toolScale;

    public Sprite[] rotorImages;
    public GameObject grinderHint, grinderAnimationGO;
    public grinderAnimationScript _grinderAnimationScript;
    public bool isRotorStop;

    private Image movableImage, stationaryImage;
    // Use this for initialization
    void Start () {
        grinderHint.SetActive(false);
        stationaryImage = toolStationaryImage.GetComponent<Image>();
        movableImage = toolMovableImage.GetComponent<Image>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void BeginDrag()
    {
        if (canMove)
        {
            // The collider is on only between BeginDrag and PointerUp, so the trigger can fire
            // only during a drag.
            GetComponent<BoxCollider2D>().enabled = true;
            grinderHint.SetActive(true);
            toolScale.enabled = false;
            // Moving the grinder to the last sibling draws it above the other UI elements that
            // share its parent.
            this.gameObject.transform.SetAsLastSibling();
            stationaryImage.enabled = false;
            movableImage.enabled = true;
            toolMovableImage.GetComponent<Image>().raycastTarget = false;
            toolStationaryImage.GetComponent<Image>().raycastTarget = false;
            // The coroutine is started by name so that StopCoroutine("IE_RotorMotion") in
            // PointerUp can stop it.
            StartCoroutine("IE_RotorMotion");
        }
    }

    public void PointerUp()
    {
        if (canMove)
        {
            GetComponent<BoxCollider2D>().enabled = false;
            grinderHint.SetActive(false);
            toolScale.enabled = true;
            iTween.MoveTo(gameObject, iTween.Hash("position", returningPos, "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
            stationaryImage.enabled = true;
            movableImage.enabled = false;
            StopCoroutine("IE_RotorMotion");
            StartCoroutine(reset());
        }
    }

    public void Drag()
    {
        if (canMove)
        {
            toolScale.enabled = false;
            // The z value of 10 places the point 10 units in front of the camera.
            transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        }
    }

    public IEnumerator IE_RotorMotion()
    {
        while (!isRotorStop)
        {
            for (int i = 0; i <= 3; i++)
            {
                yield return new WaitForSeconds(0.02f);
                toolMovableImage.GetComponent<Image>().sprite = rotorImages[i];
            }
        }
    }

    

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("grinderToolCollider"))
        {
            StartCoroutine(IE_RotorMotion());
            col.GetComponent<BoxCollider2D>().enabled = false;
            grinderAnimationGO.SetActive(true);
            // Turning this object off ends its drag handling, and grinderAnimationGO carries the
            // sequence on from here.
            this.gameObject.SetActive(false);
            GetComponent<BoxCollider2D>().enabled = false;
            grinderHint.SetActive(false);
            canMove = false;
            Debug.Log("Has Collided True");
            // This flag makes the next grinderAnimationScript.BeginDrag fire a cut step.
            _grinderAnimationScript.hasCollided = true;
            toolStationaryImage.SetActive(false);
            stationaryImage.enabled = false;
            toolMovableImage.SetActive(true);
            movableImage.enabled = true;
        }
    }
    /// <summary>
    /// Raycasts come back on 0.7s after release, once the 0.3s return tween has ended, so the tool
    /// can then be grabbed again.
    /// </summary>
    IEnumerator reset()
    {
        yield return new WaitForSeconds(0.7f);
        toolMovableImage.GetComponent<Image>().raycastTarget = true;
        toolStationaryImage.GetComponent<Image>().raycastTarget = true;
    }
}
