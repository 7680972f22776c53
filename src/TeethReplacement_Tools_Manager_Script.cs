/*
 * Runs the tools of the teeth-replacement step one at a time. tools[counter] is the current tool.
 * ToolEnter shows it, and 0.2s later SetTray slides the tray in and tags the tool "move". ToolExit
 * slides the tray out, and after 0.2s ToolClose hides the tool and increments counter. At 0.5s the
 * next tool enters, unless the last index has been reached. Other scripts reach this object
 * through the static instance. Gameplay_End raises the popup and then passes control to the
 * dentist manager, which acts differently in career mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TeethReplacement_Tools_Manager_Script : MonoBehaviour
{
    public GameObject[] tools;
    public GameObject tray;
    /// <summary>
    /// This is the index of the current tool in tools. ToolClose and IncreaseCounter both increase
    /// it.
    /// </summary>
    public int counter;
    public float popScale;
    public bool iscanvas;
    public float tray_back_pos, tray_in_pos;
    public GameObject[] Scenes;
    public int germs;
    public GameObject popup;
    public GameplayMainManager _dentistManager;

    public static TeethReplacement_Tools_Manager_Script instance;


    // Start is called before the first frame update
    void Start()
    {
        germs = 0;
        if(Scenes.Length != 0)
        {
            Scenes[0].SetActive(true);
        }
        // instance is set here in Start, so other scripts can use it only after this object's
        // Start has run.
        instance = GetComponent<TeethReplacement_Tools_Manager_Script>();
        ToolEnter();
    }

    // Update is called once per frame
    void Update()
    {
        print(germs);
    }

    public void ToolEnter()
    {
        print(counter + "Enter");
        tools[counter].SetActive(true);
        Invoke("SetTray", 0.2f);
    }

    public void ToolExit()
    {
        TrayBack();
        Invoke("ToolClose", 0.2f);
        
        // This test reads counter before ToolClose increases it at 0.2s. With 3 tools, a counter
        // of 1 brings in tools[2] at 0.5s, and a counter of 2 prints "END".
        if (counter < tools.Length - 1)
        {
            Invoke("ToolEnter", 0.5f);
        }
        else
        {
            print("END");
        }
        

        Debug.Log(counter + "Exit");
    }

    void END()
    {

    }

    void ToolClose()
    {
        tools[counter].SetActive(false);
        counter++;
    }
    public void IncreaseCounter()
    {
        counter++;
    }
    public void TrayBack()
    {
        iTween.MoveTo(tray, iTween.Hash("x", tray_back_pos, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.linear));
    }

    void SetTray()
    {
        iTween.MoveTo(tray, iTween.Hash("x", tray_in_pos, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeInOutBounce));
        // The "move" tag is what lets TeethReplacement_ToolDrag react to presses on the tool that
        // just entered.
        tools[counter].tag = "move";
    }

    IEnumerator ScaleTool(GameObject image)
    {
        yield return new WaitForSeconds(0.8f);
        // The starting scale is saved before the first pop, so each restore tween returns the tool
        // to that size.
        Vector3 tool_scale = image.transform.localScale;
        iTween.ScaleTo(image, iTween.Hash("scale", new Vector3(image.transform.localScale.x + popScale, image.transform.localScale.y + popScale), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.15f);
        iTween.ScaleTo(image, iTween.Hash("scale", tool_scale, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.1f);
        iTween.ScaleTo(image, iTween.Hash("scale", new Vector3(image.transform.localScale.x + popScale, image.transform.localScale.y + popScale), "time", 0.4f, "islocal", true, "easetype", iTween.EaseType.linear));
        yield return new WaitForSeconds(0.15f);
        iTween.ScaleTo(image, iTween.Hash("scale", tool_scale, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear));
        // Vector4.one turns into opaque white, which removes any tint on the tool.
        if (iscanvas)
        {
            image.transform.GetComponent<Image>().color = Vector4.one;
        }
        else
        {
            image.transform.GetComponent<SpriteRenderer>().color = Vector4.one;
        }
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Both indices must be valid for Scenes. The first scene is hidden and the second one is
    /// shown.
    /// </summary>
    public void Change_Scene(int scene_close,int scene_open)
    {
        Scenes[scene_close].SetActive(false);
        Scenes[scene_open].SetActive(true);
    }

    public void Gameplay_End()
    {
        StartCoroutine(GameplayEnd_E());
    }
    IEnumerator GameplayEnd_E()
    {
        yield return new WaitForSeconds(0.2f);
        _dentistManager.ChangeToothSprite();
        // The popup moves to local y 1300 over 0.5s, with a slight overshoot at the end.
        iTween.MoveTo(popup, iTween.Hash("y", 1300, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(0.6f);
        // When career mode is off, the dentist manager moves on to its next tool. When it is on,
        // the manager's GameFinished runs one second later.
        if (!MyUtils.GetBool(MyConstants.CAREER_MODE))
        {
            _dentistManager.NextTool();
        }
        else
        {
            _dentistManager.Invoke("GameFinished", 1f);
        }
        yield return new WaitForSeconds(0.1f);


        
        _dentistManager.EnableGreenOxygen();
        // The popup's parent is switched off, which hides the whole popup group once control has
        // been passed on.
        popup.transform.parent.gameObject.SetActive(false);
    }

}
