/*
 * Exposes methods that show each of three leaf objects and turn on the position tween. Start sets
 * the collider's vertical offset to zero and keeps its horizontal offset.
 */
using UnityEngine;

public class LeafDirtTray : MonoBehaviour
{
    public GameObject leaf1;
    public GameObject leaf2;
    public GameObject leaf3;

    BoxCollider2D modifiedOffset;

    TweenPosition _tweenPosition;

	void Start ()
    {
        _tweenPosition = GetComponent<TweenPosition>();
        modifiedOffset = GetComponent<BoxCollider2D>();
        // modifiedOffset is this same collider, so only its y offset changes, to 0.
        GetComponent<BoxCollider2D>().offset = new Vector2(modifiedOffset.offset.x, 0);
    }
	
	void Update ()
    {
	
	}

    public void TweenEnable()
    {
        _tweenPosition.enabled = true;
    }

    public void Leaf1()
    {
        leaf1.SetActive(true);
    }

    public void Leaf2()
    {
        leaf2.SetActive(true);
    }

    public void Leaf3()
    {
        leaf3.SetActive(true);
    }

}
