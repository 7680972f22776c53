/*
 * Rocks the object about its local z axis in an endless coroutine begun in Start. StopFaceAnim
 * halts it and eases back to zero over 0.5s.
 */
using UnityEngine;
using System.Collections;

public class FaceRotation : MonoBehaviour {

	void Start () {
        StartFaceAnim();
	}

	void Update () {
	
	}
    IEnumerator FaceRotationE()
    {
        while (true)
        {
            iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 10f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(1f);
            iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, -10f), "time", 2f, "islocal", true, "easetype", iTween.EaseType.linear));
            yield return new WaitForSeconds(2f);
            iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 0f), "time", 1f, "islocal", true, "easetype", iTween.EaseType.linear));
            // Integer Random.Range excludes its maximum, so the rest lasts 1, 2 or 3 seconds.
            yield return new WaitForSeconds(Random.Range(1, 4));
        }
    }

    public void StartFaceAnim()
    {
        // Started by name so the string StopCoroutine in StopFaceAnim can stop it.
        StartCoroutine("FaceRotationE");
    }
    public void StopFaceAnim()
    {
        Debug.Log("STOP");
        StopCoroutine("FaceRotationE");
        iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, 0f), "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.linear));
    }
}
