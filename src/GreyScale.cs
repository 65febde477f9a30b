/*
 * Greys out one UI Graphic while this component is enabled and restores it when it is disabled.
 * Text Mesh Pro text is tinted with a weighted grey of its own colour. Any other Graphic has its
 * material swapped for a shared grey material, loaded once from Resources. The original colour or
 * material is kept in a field so OnDisable can put it back.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class GreyScale : MonoBehaviour
{
	[SerializeField]
	private Graphic _graphic;
	private Material _oldMaterial;
	private Color _oldColor = Color.white;
	public Graphic graphic
	{
		get
		{
			if(_graphic == null)
			{
				_graphic = GetComponent<Graphic>();
			}
			return _graphic;
		}
	}

	public static Color GetGreyColor(Color color){
		// Weighted sum of the three channels. For example, pure red (1,0,0) gives 0.30, so the
		// result is (0.3,0.3,0.3). The Color(r,g,b) constructor sets alpha to 1, so the input's
		// alpha is dropped.
		float v = Vector3.Dot(new Vector3(color.r,color.g,color.b),new Vector3(0.30f, 0.59f, 0.11f));
		return new Color(v,v,v);
	}

	private static Material _greyMaterial;
	public static Material greyMaterial{
		get{
			if(_greyMaterial == null){
				_greyMaterial = Resources.Load<Material>("GreyScale");
			}
			return _greyMaterial;
		}
	}

	private void OnEnable() {
		var g = graphic;
		if(g != null&& g as TMP_Text){
			_oldColor = g.color;
			g.color = GetGreyColor(_oldColor);
			g.SetAllDirty();
		}else if(graphic != null)
		{
			_oldMaterial = graphic.material;
			graphic.material = greyMaterial;
			graphic.SetMaterialDirty();
		}
	}

	private void OnDisable() {
		var g = graphic;
		if(g != null && g as TMP_Text){
			g.color = _oldColor;
			g.SetAllDirty();
		}else if(graphic != null)
		{
			graphic.material = _oldMaterial;
			graphic.SetMaterialDirty();
		}
	}
}
