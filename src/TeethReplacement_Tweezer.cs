/*
 * Carries off three items one after another. On each contact with an object tagged
 * "TweezerCollider", the tweezer shows closeSprite and hides the target's visuals and collider. It
 * then moves the target's second child onto itself and animates that item away before destroying
 * it. count records how many items are done. After the third one, MoveBack sends the tool home.
 * Before that, the tag goes back to "move" so the tweezer can be dragged again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeethReplacement_Tweezer : MonoBehaviour
{
    public Sprite closeSprite;
    public bool isCanvas;

    GameObject plant;
    private GameObject childObj;
    private Sprite oldSprite;
    bool triggered;

    int count;


    // Start is called before the first frame update
    void Start()
    {
        oldSprite = gameObject.GetComponent<Image>().sprite;
        childObj = gameObject.transform.GetChild(0).gameObject;
        count = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "TweezerCollider")
        {
            childObj.GetComponent<Image>().sprite = closeSprite;
            tag = "Untagged";
            if (isCanvas)
            {
                other.transform.GetChild(0).GetComponent<Image>().enabled = false;
            }
            else
            {
                other.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }
            other.gameObject.GetComponent<Image>().enabled = false;
            other.enabled = false;
            // Each target needs at least two children. Child 0 is the visual hidden above, and
            // child 1 is the item carried off.
            plant = other.transform.GetChild(1).gameObject;
            plant.transform.SetParent(gameObject.transform);
            // A local position of zero puts the item on the tweezer's pivot.
            plant.transform.localPosition = Vector3.zero;
            StartCoroutine(tweezerAnim());
            SoundController._instance.PlayCatchingBugsSound();

        }
    }


    IEnumerator tweezerAnim()
    {
        yield return new WaitForSeconds(0.3f);
        iTween.RotateTo(this.gameObject, iTween.Hash("z", -5, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        // This fixed point is in the tweezer's current parent's space. While the tag is not
        // "move", ToolDrag does not interfere with the tween.
        iTween.MoveTo(this.gameObject, iTween.Hash("position", new Vector3(189, 276, 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        childObj.GetComponent<Image>().sprite = oldSprite;
        // The item's Image is turned back on so it is visible as it drops to local y -162.
        plant.GetComponent<Image>().enabled = true;
        iTween.MoveTo(plant, iTween.Hash("position", new Vector3(0, -162, 0), "time", 0.3f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        Destroy(plant);
        count++;
        // Hits 1 and 2 put the "move" tag back. Hit 3 calls MoveBack, which still finds the
        // "Untagged" tag set at contact.
        if (count == 3)
        {
            this.gameObject.GetComponent<TeethReplacement_ToolDrag>().MoveBack();
        }
        else
        {
            this.tag = "move";
        }
    }
}
