using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Runs a crown tool that is inert until EnableTween sets canMove and tags it "MoveTool". Drag
/// start and end turn its scale tween off and back on. Touching an object named
/// "TeethCrownCollider" untags the tool and disables that collider. It also hides both objects'
/// first children and this image, then opens the crown popup.
/// </summary>
public class TeethCrownTool : MonoBehaviour
{
    bool canMove = false;

    public GameObject teethCrownPopup;

    public GameplayMainManager _denstistManager;

    void Start()
    {
        _denstistManager = FindObjectOfType<GameplayMainManager>();   
    }
    
    public void EnableTween() {
        canMove = true;
        this.gameObject.tag = "MoveTool";
    }

    public void BeginDrag(){
        if(canMove){            
            GetComponent<TweenScale>().enabled = false;
        }
    }

    public void EndDrag(){
        if(canMove){
            GetComponent<TweenScale>().enabled = true;
        }
    }


    private void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.name == "TeethCrownCollider"){
            this.gameObject.tag = "Untagged";
            // Disabling the other collider stops this contact from firing again.
            other.enabled = false;
            transform.GetChild(0).gameObject.SetActive(false);
            GetComponent<Image>().enabled = false;            
            teethCrownPopup.SetActive(true);
            _denstistManager.DisableGreenOxygen();
            other.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
