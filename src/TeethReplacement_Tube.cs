/*
 * When a dragged tube reaches the object named "Wound", it settles at SetPos on that object and
 * shows PressedSprite. It also hides the wound's visuals and collider and plays the medicine
 * sound. TubeAnim then scales med up to unit size and fades it out. Finally it puts back the
 * tube's sprite and calls ToolDrag.MoveBack one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeethReplacement_Tube : MonoBehaviour
{
    public Sprite PressedSprite;
    public GameObject med;
    public Vector3 SetPos;
    public bool isCanvas;

    private GameObject childObj;
    private Sprite oldSprite;
    bool triggered;


    // Start is called before the first frame update
    void Start()
    {
        childObj = gameObject.transform.GetChild(0).gameObject;
        // oldSprite is read from this object's Image, but TubeAnim puts it back on the child's
        // Image.
        oldSprite = gameObject.GetComponent<Image>().sprite;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name == "Wound")
        {
            childObj.GetComponent<Image>().sprite = PressedSprite;
            transform.SetParent(other.transform);
            transform.localPosition = SetPos;
            // Clearing the tag stops the dragging and meets the condition MoveBack checks before
            // it returns the tool.
            tag = "Untagged";
            if (isCanvas)
            {
                other.transform.GetChild(0).GetComponent<Image>().enabled = false;
            }
            else
            {
                other.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }
            // The wound's collider is turned off so this contact cannot fire a second time.
            other.enabled = false;
            other.gameObject.GetComponent<Image>().enabled = false;
            SoundController._instance.PlayMedicineSound();
            StartCoroutine(TubeAnim());
        }
    }
    IEnumerator TubeAnim()
    {

        yield return new WaitForSeconds(0.5f);
        iTween.ScaleTo(med, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(1f);
        // The third argument makes the 0.5s fade use real time rather than scaled game time.
        med.GetComponent<Image>().CrossFadeAlpha(0f, 0.5f, true);
        yield return new WaitForSeconds(0.5f);
        childObj.GetComponent<Image>().sprite = oldSprite;
        GetComponent<TeethReplacement_ToolDrag>().Invoke("MoveBack", 1f);
    }
}
