/*
 * On Awake, enlarges this background sprite when the screen's width-to-height ratio is below
 * 0.5625.
 */
using tk2dRuntime.TileMap;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Tree
{
    public class BackgroundScaleOptimizer : MonoBehaviour
    {
	    void Awake()
	    {
	    	var defaultWidthRatio = 0.5625f;
	    	var screenRatio = (float) Screen.width / Screen.height;
	    	var ratioToDefault = defaultWidthRatio / screenRatio;
	    	// For example, a 1080x2400 screen gives 0.45, a ratio of 1.25, so the scale grows by
	    	// 1.25. A wider screen leaves the scale unchanged.
	    	if (ratioToDefault > 1)
	    	{
	    		GetComponent<tk2dBaseSprite>().scale*= ratioToDefault;
	    	}
	    }
    }
}
