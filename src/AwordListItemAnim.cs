/*
 * Plays the animation after a delay the first time, at once on later enables, and stops it on
 * disable.
 */
using UnityEngine;
using System.Collections;

public class AwordListItemAnim : MonoBehaviour 
{
	public float duration;//延时时间
	private bool frist = true;
	void Start () 
	{
        StartCoroutine("animControl");
		// Start runs after the first OnEnable, so that first enable skips playing and the delayed
		// coroutine covers it.
		frist = false;
	}
	void OnEnable()
	{
		if(!frist){
			animation.Play();
		}
	}

	void Update () {
	
	}
	void OnDisable()
	{
		animation.Stop();
	}
    IEnumerator animControl()
    {
        yield return new WaitForSeconds(duration);
        animation.Play();

        StopCoroutine("anim");
    }
}
