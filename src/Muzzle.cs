using UnityEngine;

/// <summary>
/// A muzzle flash that hides itself after destroyTime seconds and resets its timer, so it can be
/// re-activated by setting it active again.
/// </summary>
public class Muzzle : MonoBehaviour 
{
    /// <summary>
    /// 当前时间
    /// </summary>
    public float currentTime;
    /// <summary>
    /// 销毁时间
    /// </summary>
    public float destroyTime = 0.1f;

	// Update is called once per frame
	void Update () 
    {
        currentTime += Time.deltaTime;
        if (currentTime >= destroyTime)
        {
            currentTime = 0;
            gameObject.active = false;
        }

	}

}
