/*
 * One dirt patch that fades while the object named "BrownDirtRemoverTool" rests on it. Once the
 * patch is fully transparent, it disables its collider, hides its hint and raises the remover's
 * shared count of cleared patches.
 */
using UnityEngine;
using UnityEngine.UI;

public class BrownDirtCollider : MonoBehaviour
{
    public GameObject hint;
    Image imgOfThis;
    int count;
    Color alphaOfImage;
    bool isCollided;
    BoxCollider2D _boxCollider2D;
    BrownDirtRemoverTool _brownDirtRemoverTool;
    public GameObject brownDirtRemoverToolGO;
    void Start()
    {
        imgOfThis = GetComponent<Image>();
        _boxCollider2D = GetComponent<BoxCollider2D>();
        _brownDirtRemoverTool = brownDirtRemoverToolGO.GetComponent<BrownDirtRemoverTool>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.name == "BrownDirtRemoverTool")
        {
            alphaOfImage = imgOfThis.color;
            // Each physics step of contact lowers alpha by 0.025, so a patch starting at alpha 1
            // clears after 40 steps.
            alphaOfImage.a -= 0.025f;
            imgOfThis.color = alphaOfImage;
            if (imgOfThis.color.a <= 0f)
            {
                _boxCollider2D.enabled = false;
                hint.SetActive(false);
                _brownDirtRemoverTool.proccessedDirtCount++;


                // The eighth cleared patch makes the count 8 and calls the remover's release
                // handler. That handler sends the tool back and, through SetCorrectSprite, starts
                // its finish sequence.
                if (_brownDirtRemoverTool.proccessedDirtCount > 7)
                {
                    _brownDirtRemoverTool.ObjectPointerUp();
                }

            }
        }
    }
}
