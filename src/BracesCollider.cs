/*
 * Plays the braces step when an object named BracesTool enters this trigger. The hint hides and
 * the collider turns off so the step fires once. A coroutine then pops the braces image up and
 * back, fades the cream image out, and eases the teeth to a zero local rotation and to correctPos
 * over the same three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BracesCollider : MonoBehaviour
{
    private Image imgOfBracesCream;
    public GameObject bracesCreamGO;
    public GameObject bracesImageGO;
    public GameObject hint;
    BoxCollider2D _boxCollider2D;
    public GameObject teethToCorrect;
    public Vector3 correctPos;
    public GameObject timer;

    void Start()
    {
        imgOfBracesCream = bracesCreamGO.GetComponent<Image>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
    }


    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "BracesTool")
        {
            hint.SetActive(false);
            _boxCollider2D.enabled = false;
            Debug.Log("Collided with braces  tool");
            StartCoroutine(BracesAnimE());
        }
    }
    IEnumerator BracesAnimE()
    {
        timer.SetActive(true);
        iTween.ScaleTo(bracesImageGO.gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.5f, "islocal", true));
        // The wait matches the 0.5 s scale-up, so the shrink back to 1 starts only after the pop
        // peaks.
        yield return new WaitForSeconds(0.5f);

        iTween.ScaleTo(bracesImageGO.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "islocal", true));
        yield return new WaitForSeconds(0.2f);

        // CrossFadeAlpha fades the cream to zero over 3 s, ignoring time scale. This matches the 3
        // s linear rotate and move below, so all three finish together.
        imgOfBracesCream.CrossFadeAlpha(0, 3, true);
        iTween.RotateTo(teethToCorrect.gameObject, iTween.Hash("rotation", new Vector3(0, 0, 0), "time", 3f, "islocal", true, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(teethToCorrect.gameObject, iTween.Hash("position", correctPos, "time", 3, "islocal", true, "easetype", iTween.EaseType.linear));
    }

}
