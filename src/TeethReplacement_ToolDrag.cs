/*
 * Handles dragging for a tray tool. Pressing a tool tagged "move" hides its icon, shows its
 * animated child and the hint objects, and tilts it to rotate_value. Dragging makes it follow the
 * mouse, and releasing undoes those steps and sends it back to retPos. The tube and tweezer
 * scripts set the tag to "Untagged" when they reach a target. That stops the dragging and lets
 * MoveBack reattach the tool to its first parent. One second later the manager's ToolExit runs,
 * and the manager's SetTray is what tags the next tool "move".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeethReplacement_ToolDrag : MonoBehaviour
{
    /// <summary>
    /// OnMouseDown sets this flag, and OnMouseDrag needs both the flag and the "move" tag before it
    /// moves the tool.
    /// </summary>
    bool begin;
    public GameObject[] hints;
    GameObject OldParent, MovingTool;
    public bool isCanvas;
    SpriteRenderer ToolIcon;
    public Vector3 retPos;
    public float rotate_value, rotate_back_value;
    float rot;

    // Start is called before the first frame update
    void Start()
    {
        // Stored once here, so MoveBack can reattach the tool after a target script has moved it
        // under another parent.
        OldParent = transform.transform.parent.gameObject;
        MovingTool = transform.GetChild(0).gameObject;
        ToolIcon = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnMouseDrag()
    {
        if (tag == "move" && begin)
        {
            // Only x and y follow the pointer, and z keeps its old value so the tool stays at the
            // same depth.
            transform.position = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, transform.position.z);
        }
    }

    public void OnMouseDown()
    {
        // The circle collider is on from press until release, so the tool can touch a target only
        // while it is being held.
        GetComponent<CircleCollider2D>().enabled = true;
        if (isCanvas)
            GetComponent<Image>().raycastTarget = false;
        if (tag == "move")
        {
            begin = true;
            for(int h = 0; h < hints.Length; h++)
            {
                hints[h].SetActive(true);
            }
            

            if (isCanvas)
            {
                gameObject.GetComponent<Image>().enabled = false;
            }
            else
            {
                ToolIcon.enabled = false;
            }
            MovingTool.SetActive(true);

            iTween.RotateTo(gameObject, iTween.Hash("z", rotate_value, "islocal", true, "time", 0.5f, "easetype", iTween.EaseType.linear));
        }
    }
    public void OnMouseUp()
    {
        GetComponent<CircleCollider2D>().enabled = false;
        if (tag == "move")
        {
            iTween.RotateTo(gameObject, iTween.Hash("z", rotate_back_value, "islocal", true, "time", 0.1f, "easetype", iTween.EaseType.linear));
            if (isCanvas)
            {
                gameObject.GetComponent<Image>().enabled = true;
            }
            else
            {
                ToolIcon.enabled = true;
            }
            MovingTool.SetActive(false);
            for (int h = 0; h < hints.Length; h++)
            {
                hints[h].SetActive(false);
            }
            // This tween is set by speed rather than time, so the farther the tool is dropped from
            // retPos, the longer it takes to return.
            iTween.MoveTo(gameObject, iTween.Hash("position", retPos, "speed", 1000, "islocal", true, "easetype", iTween.EaseType.linear));
        }
        // reset runs on every release, even when a target script has already cleared the tag.
        StartCoroutine(reset());
    }
    public void MoveBack()
    {
        if (tag == "Untagged")
        {
            transform.parent = OldParent.transform;
            gameObject.GetComponent<Collider2D>().enabled = false;
            iTween.RotateTo(gameObject, iTween.Hash("z", rotate_back_value, "islocal", true, "time", 0.3f, "easetype", iTween.EaseType.linear));

            if (isCanvas)
            {
                gameObject.GetComponent<Image>().enabled = true;
            }
            else
            {
                ToolIcon.enabled = true;
            }
            MovingTool.SetActive(false);
            iTween.MoveTo(gameObject, iTween.Hash("position", retPos, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
            // ToolExit is called by name after 1 second, which is after the 0.5s return tween has
            // finished.
            TeethReplacement_Tools_Manager_Script.instance.Invoke("ToolExit", 1);
        }
    }
    IEnumerator reset()
    {
        yield return new WaitForSeconds(0.7f);
        if (isCanvas)
            GetComponent<Image>().raycastTarget = true;
    }

}
