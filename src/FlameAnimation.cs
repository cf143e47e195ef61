/*
 * Flickers a UI image through four flame sprites, 0.03 seconds each, hides it for one more
 * interval and repeats for as long as the object exists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FlameAnimation : MonoBehaviour {
    public Sprite flame1, flame2, flame3, flame4;
    public Image Flame;
    float time = 0.03f;
	void Start () {
        time = 0.03f;
        StartCoroutine(Flaming());
	}
    IEnumerator Flaming()
    {
        yield return new WaitForSeconds(time);
        Flame.enabled = true;
        Flame.sprite = flame1;
        yield return new WaitForSeconds(time);
        Flame.sprite = flame2;
        yield return new WaitForSeconds(time);
        Flame.sprite = flame3;
        yield return new WaitForSeconds(time);
        Flame.sprite = flame4;
        yield return new WaitForSeconds(time);
        Flame.enabled = false;
        // Starting itself again makes the cycle endless; each pass spans five waits, about 0.15
        // seconds.
        StartCoroutine(Flaming());
    }
	// Update is called once per frame
	void Update () {
	
	}
}
