/*
 * Switches a face between expression objects so that one of the five is shown at a time. Each
 * public expression method first calls DisableAll, which hides all five and stops the _tweenBase
 * scale tween, then shows its own object. Keys Q, W, E and R call Happy, Normal, Pain and Simple
 * on the frame they go down.
 */
using UnityEngine;

public class SetExpression : MonoBehaviour
{
    private void Start() { }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Happy();
        }

        if (Input.GetKeyDown(KeyCode.W))
        {
            Normal();
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            Pain();
        }

        if (Input.GetKeyDown(KeyCode.R))
        {
            Simple();
        }
    }
    public GameObject happyGO;
    public GameObject normalGO;
    public GameObject painGO;
    public GameObject simpleGO;
    public GameObject painExtreme;

    public TweenScale _tweenBase;
    public FaceRotation _faceRotation;

    private void DisableAll()
    {
        _tweenBase.enabled = false;
        happyGO.SetActive(false);
        normalGO.SetActive(false);
        painGO.SetActive(false);
        simpleGO.SetActive(false);
        painExtreme.SetActive(false);
    }

    public void Happy()
    {
        DisableAll();
        happyGO.SetActive(true);
    }

    public void Normal()
    {
        DisableAll();
        normalGO.SetActive(true);
    }

    public void Pain()
    {
        DisableAll();
        painGO.SetActive(true);

        // Invoke calls Happy by name after 4 s. Nothing here cancels it, so it fires even if
        // another expression was set in between.
        Invoke("Happy", 4f);
    }

    public void Simple()
    {
        DisableAll();
        simpleGO.SetActive(true);
    }

    public void PainExtreme()
    {
        DisableAll();
        painExtreme.SetActive(true);

        // Only the extreme pain face turns the base scale tween back on after DisableAll stopped
        // it.
        _tweenBase.enabled = true;
    }

    /// <summary>
    /// Both face-rotation calls do nothing when no FaceRotation is assigned.
    /// </summary>
    public void StartFace()
    {
        if (_faceRotation != null)
            _faceRotation.StartFaceAnim();
    }

    public void StopFace()
    {
        if (_faceRotation != null)
            _faceRotation.StopFaceAnim();
    }


}
