/*
 * Billboards its object toward the main camera and plays a sprite-sheet animation by shifting the
 * material's texture offset and scale. Until StartAnima is set it loops frames 1 and 2; after that
 * it runs on to frame 7, then wraps to 0 and raises AnimaEnd for another component to read.
 */
using UnityEngine;

public class ChangeTextrue : MonoBehaviour {

	public int uvAnimationTileX = 4; //横向需要播放几张图片
    public int uvAnimationTileY = 1; //纵向需要播放几张图片
    public float framesPerSecond = 10.0f; //每秒播放图片的张数 ,这个值越大，图片切换速度越快
    //是否开始播放伤害动画
    public bool StartAnima;
    public bool AnimaEnd;//播放下落动画
    public int index;
    private float t;
    private Transform _thisTransform;

	void Start () 
    {
	    _thisTransform =transform;
	}
	void Update () 
    {
        _thisTransform.LookAt(Camera.main.transform.position);
        t += Time.deltaTime * framesPerSecond;
        if (t >= 1)
        {
            // The counter is reset rather than reduced, so any leftover fraction is dropped when
            // the frame advances.
            t = 0;
            index++;
        }
        if (StartAnima)
        {
            if (index >= 8)
            {
                index = 0;
                AnimaEnd = true;
            }
        }
        else
            if (index >= 3)
            {
                index = 1;
            }
        //获取每张图片的比例
        Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
        // 计算每张图片在X、Y轴的位置
        int u = index % uvAnimationTileX;
        // For example, with 4 by 2 tiles and index 5: size is (0.25, 0.5), u = 1, v = 1, offset
        // (0.25, 0); v counts rows down from the top.
        int v = index / uvAnimationTileX;

        //其实坐标点
        Vector2 uvOffset = new Vector2(u * size.x, 1.0f - size.y - v * size.y);
        renderer.material.SetTextureOffset("_MainTex", uvOffset);
        renderer.material.SetTextureScale("_MainTex", size);

	}
}
