/*
 * Gives outside callers two hooks: one starts the TweenPosition cached in Start, the other shows
 * the dirt object.
 */
using UnityEngine;

public class BlackDirtTray : MonoBehaviour
{
    private TweenPosition _tweenPosition;
    public GameObject dirt;

    private void Start()
    {
        _tweenPosition = GetComponent<TweenPosition>();
    }

    public void TweenEnable()
    {
        _tweenPosition.enabled = true;
    }

    public void Dirt()
    {
        dirt.SetActive(true);
    }
}
