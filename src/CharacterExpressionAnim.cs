/*
 * Loops a ping-pong flip-book on the attached Image: frames forward at 0.05s each, a 1s hold,
 * frames backward, then a 2s pause. OnEnable fetches the Image and starts the loop anew each time
 * the object is enabled.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CharacterExpressionAnim : MonoBehaviour {
    public string spriteLocation;
    Image imgOfExpression;
    public Sprite[] spriteOfExpression;

	void OnEnable () {
        imgOfExpression = GetComponent<Image>();
        StartCoroutine(AnimationE());
	}

	void Start () {
	
	}

    void Update()
    {

    }

    IEnumerator AnimationE()
    {
        while (true)
        { 
            for (int i = 0; i < spriteOfExpression.Length; i++)
            {
                imgOfExpression.sprite = spriteOfExpression[i];
                yield return new WaitForSeconds(0.05f);
            }
            yield return new WaitForSeconds(1f);
            // With 4 sprites, one cycle takes 0.2 + 1 + 0.2 + 2 = 3.4s.
            for (int i = spriteOfExpression.Length-1; i>=0 ; i--)
            {
                imgOfExpression.sprite = spriteOfExpression[i];
                yield return new WaitForSeconds(0.05f);
            }
            yield return new WaitForSeconds(2f);
        }


    }
}
