/*
 * Animates graphics as a loading indicator. Start staggers their alphas by step per index, and
 * every interval seconds each alpha drops by step, wrapping to 1 once it reaches 0.
 */
using UnityEngine;
using UnityEngine.UI;
public class Loading : MonoBehaviour
{
	public float interval;
	public Graphic[] graphics;
	public float step = 0.1f;
	private float tcounter;
	void Start()
	{
		for(int i =0;i<graphics.Length;i++)
		{
			var c = graphics[i].color;
			c.a = step * i;
			graphics[i].color = c;
		}
	}
	
	void Update()
	{
		tcounter += Time.deltaTime;
		if(tcounter < interval)return;
		tcounter = 0f;
		foreach(var g in graphics)
		{
			var c = g.color;
			if(c.a <= 0f){
				c.a = 1f;
			}
			else
			{
				c.a = Mathf.Max(0f, c.a - step);
			}
			g.color = c;
		}
	}
}
