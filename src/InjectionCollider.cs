/*
 * Destroys the hint object when an object named InjectionTool enters this trigger.
 */
using UnityEngine;

public class InjectionCollider : MonoBehaviour
{

	void Start () {
	
	}
	
	void Update ()
    {
	
	}
    public GameObject hint;

    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.gameObject.name == "InjectionTool")
        {
            Destroy(hint.gameObject);
        }
    }
}
