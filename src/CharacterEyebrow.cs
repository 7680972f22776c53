/*
 * Switches the brow Image between a normal sprite and a pain sprite. Other code reaches it through
 * the static instance, and the N and P keys switch it directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterEyebrow : MonoBehaviour
{
    public Image browImage;
    public Sprite normalBrow;
    public Sprite painBrow;
    /// <summary>
    /// Set in Awake, so if there are several instances the last one to wake wins.
    /// </summary>
    public static CharacterEyebrow instance;
    private void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.N))
        {
            NormalExpression();
        }
        if (Input.GetKeyDown(KeyCode.P))
        {
            PainExpression();
        }
    }

    public void PainExpression()
    {
        browImage.sprite = painBrow;
    }

    public void NormalExpression()
    {
        browImage.sprite = normalBrow;
    }
}
