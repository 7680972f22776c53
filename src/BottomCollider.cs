/*
 * Takes points off when a falling target reaches the bottom, as long as the mini game is still
 * running, and removes every object that hits it.
 */
using UnityEngine;

public class BottomCollider : MonoBehaviour
{

	MiniGame1Manager _MiniGame1Manager;
	// Use this for initialization
	void Start ()
	{
	    _MiniGame1Manager = FindObjectOfType<MiniGame1Manager>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnCollisionEnter2D(Collision2D other)
    {
        // Only targets cost points, and only before the manager's game-over flag is set; any other
        // object is still removed by the Destroy below.
        if (other.gameObject.tag == "Mini1Target" && !_MiniGame1Manager.gameOverFlag)
        {
            _MiniGame1Manager.DecreaseScoreUpdate();
            Debug.Log("decrease");
        }
        Destroy(other.gameObject);
    }
}
