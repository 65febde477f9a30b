/*
 * Image whose raycast hit test uses an attached Collider2D when there is one, so only points
 * inside the collider count as hits. Without a collider it falls back to the usual Image test.
 */
using UnityEngine;
using UnityEngine.UI;

public class PolygonTouchImage : Image {
	[SerializeField]
	private Collider2D _collider;
	public Collider2D polygonCollider
	{
		get{
			if(_collider == null)
			{
				_collider = GetComponent<Collider2D>();
			}
			return _collider;
		}
	}
	public override bool Raycast(Vector2 sp, Camera eventCamera)
	{
		var hitCollider = polygonCollider;
		if(hitCollider){
			Vector3 point3D;
			// Projects the screen point onto the parent's rectangle plane to get the world point
			// for OverlapPoint.
			RectTransformUtility.ScreenPointToWorldPointInRectangle(transform.parent.GetComponent<RectTransform>(), sp, eventCamera, out point3D);
			return hitCollider.OverlapPoint((Vector2)point3D);
		}
		return base.Raycast(sp, eventCamera);
	} 
}
