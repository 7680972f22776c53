/*
 * Drops random collectables into the three bucket lanes for as long as the scene runs. Spawning
 * starts only after the shared intro delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemSpawner : MonoBehaviour
{

	/// <summary>
	/// Prefabs to pick from. The list must not be empty, since each spawn indexes it with
	/// Random.Range(0, items.Length).
	/// </summary>
	public GameObject[] items;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(CollectableSpawnerE());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            SpawnPosition1();
        }
    }


    IEnumerator CollectableSpawnerE()
    {
        // This is the same delay the manager waits before starting its timer, so items and the
        // countdown begin together.
        yield return new WaitForSeconds(MyConstants.NURSE_ANIM_TIME);
        while (true)
        {
            // The integer overload excludes the upper bound, so this gives 0, 1 or 2, one value
            // per lane.
            int position = Random.Range(0, 3);
            if (position == 0)
            {
                SpawnPosition1();
            }
            else if (position == 1)
            {
                SpawnPosition2();
            }
            else if (position == 2)
            {
                SpawnPosition3();
            }
            // Exactly one item per 0.8 s, in a lane picked at random.
            yield return new WaitForSeconds(0.8f);
        }
    }

    void SpawnPosition1()
    {
        // The lane x values 0, 2.5 and -2.5 match the bucket's 2.5-unit steps, so each item falls
        // straight into a lane.
        Instantiate(items[Random.Range(0,items.Length)].gameObject, new Vector3(0f, transform.position.y, transform.position.z), Quaternion.identity);

    }
    void SpawnPosition2()
    {
        Instantiate(items[Random.Range(0,items.Length)].gameObject, new Vector3(2.5f, transform.position.y, transform.position.z), Quaternion.identity);
    }
    
    void SpawnPosition3()
    {
        Instantiate(items[Random.Range(0,items.Length)].gameObject, new Vector3(-2.5f, transform.position.y, transform.position.z), Quaternion.identity);
    }
}
