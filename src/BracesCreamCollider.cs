/*
 * Runs the cream step when an object named BracesCreamTool enters this trigger. The hint hides and
 * the collider turns off so it fires once. A coroutine waits 1.2 s, scales the cream image to 1.3
 * over 0.5 s, then back to 1 over 0.2 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BracesCreamCollider : MonoBehaviour
{
   
    public GameObject creamImageGO;
    public GameObject hint;
    BoxCollider2D _boxCollider2D;

    void Start()
    {
        _boxCollider2D = GetComponent<BoxCollider2D>();
    }


    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "BracesCreamTool" )
        {
            hint.SetActive(false);
            _boxCollider2D.enabled = false;
            Debug.Log("Collided with braces cream tool");
            StartCoroutine(CreamAnimE());
        }
    }
    IEnumerator CreamAnimE()
    {
        // The 1.2 s delay holds the pop back until after the tool has arrived and started its own
        // animation.
        yield return new WaitForSeconds(1.2f);
        iTween.ScaleTo(creamImageGO.gameObject, iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.3f), "time", 0.5f, "islocal", true));
        yield return new WaitForSeconds(0.5f);

        iTween.ScaleTo(creamImageGO.gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.2f, "islocal", true));
        yield return new WaitForSeconds(0.2f);

    }
}
