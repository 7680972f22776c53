/*
 * Makes a tray tool draggable once EnableTween runs, pausing its TweenScale while held. Touching
 * the object named "ToothReplaceCollider" shows the popup, turns off the oxygen indicator, and
 * disables the tool, the collider and the collider's first child.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToothReplace_TrayTool : MonoBehaviour
{

    public GameObject toothReplacePopup;
    GameplayMainManager _gameManager;
    bool canMove;
    void Start()
    {
        _gameManager = FindObjectOfType<GameplayMainManager>();
    }

    public void EnableTween()
    {
        canMove = true;
        // The "move" tag is swapped for "Untagged" when the tool reaches its target.
        tag = "move";

    }

   public void BeginDrag()
   {
       if(canMove)
        GetComponent<TweenScale>().enabled=false;
   }
   public void EndDrag()
   {
       if(canMove)
       GetComponent<TweenScale>().enabled=true;

   }
   private void OnTriggerEnter2D(Collider2D other) {
       if(other.gameObject.name=="ToothReplaceCollider")
       {
           tag="Untagged";
           // Disabling the target's collider stops it triggering a second time.
           other.enabled=false;
           transform.GetChild(0).GetComponent<Image>().enabled=false;
           toothReplacePopup.SetActive(true);
          _gameManager.DisableGreenOxygen();
          other.transform.GetChild(0).gameObject.SetActive(false);
       }
   }

  
}
