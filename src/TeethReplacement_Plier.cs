/*
 * Snaps a dragged plier onto the object named "teethCollider", hides that target's first child,
 * swaps the plier child's sprite to Img_to_open and asks the tools manager to slide the tray out.
 * A coroutine then moves the plier under DirtyTeeth, wiggles that tooth, lifts it and slides it
 * away, and finally starts the insect's Movement. Setting the tag to "Untagged" on contact stops
 * TeethReplacement_ToolDrag from dragging the plier any further.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeethReplacement_Plier : MonoBehaviour
{
    public bool isCanvas;
    public Vector3 SetPos;
    public Sprite Img_to_open;

    /// <summary>
    /// keerha must carry a TeethReplacement_Insect component, which teeth_remove calls as its last
    /// step.
    /// </summary>
    public GameObject DirtyTeeth,keerha;
    private GameObject childObj;


    float value;
    // Start is called before the first frame update
    void Start()
    {
        childObj = gameObject.transform.GetChild(0).gameObject;
        value = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.name == "teethCollider")
        {
            tag = "Untagged";
            transform.SetParent(other.transform);
            transform.localPosition = SetPos;
            // Turning off the plier's own collider keeps a second contact from restarting the
            // sequence.
            GetComponent<Collider2D>().enabled = false;

            if(isCanvas)
            {
                other.transform.GetChild(0).GetComponent<Image>().enabled = false;
            }
            else
            {
                other.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }
            childObj.GetComponent<Image>().sprite = Img_to_open;
            StartCoroutine(teeth_remove());
            TeethReplacement_Tools_Manager_Script.instance.TrayBack();
        }
    }
    IEnumerator teeth_remove()
    {
        yield return new WaitForSeconds(0.5f);
        // Parenting the plier to DirtyTeeth makes it follow the tooth through the rotations and
        // moves below.
        gameObject.transform.SetParent(DirtyTeeth.transform);
        // Each 0.3s rotation is waited out before the next one starts: z goes to 5, -5, 5 and -5,
        // then settles back at 0.
        iTween.RotateTo(DirtyTeeth, iTween.Hash("z", 5, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.RotateTo(DirtyTeeth, iTween.Hash("z", -5, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.RotateTo(DirtyTeeth, iTween.Hash("z", 5, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.RotateTo(DirtyTeeth, iTween.Hash("z", -5, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.RotateTo(DirtyTeeth, iTween.Hash("z", 0, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        // SetPos is also the reference for the tooth's exit. With SetPos (10, 20), the tooth rises
        // to local y 50 and then slides to local x -790.
        iTween.MoveTo(DirtyTeeth, iTween.Hash("y", SetPos.y + 30, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.3f);
        iTween.MoveTo(DirtyTeeth, iTween.Hash("x", SetPos.x - 800, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
        keerha.GetComponent<TeethReplacement_Insect>().Movement();
    }

}
