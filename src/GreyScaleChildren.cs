/*
 * Greys out every Graphic under this object while it is enabled. On enable it records each child
 * Graphic: text with its colour, everything else with its material. Non-text graphics get the grey
 * material at once, and a coroutine greys the text colours after one WaitForUpdate. OnDisable
 * stops that coroutine, restores the recorded values and clears both lists, so the next enable
 * records them again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class GreyScaleChildren : MonoBehaviour
{
	[Serializable]
	public class Element{
		[SerializeField]
		public Graphic graphic;
		[SerializeField]
		public Material material;
		[SerializeField]
		public Color color;
	}
	[SerializeField]
	private List<Element> graphics = new List<Element>();
	[SerializeField]
	private List<Element> texts = new List<Element>();

	private void OnEnable() {
		// Children are collected only when both lists are empty and the grey material loads.
		// Entries already in the serialized lists are used as they are.
		if(graphics.Count == 0 && texts.Count == 0 && GreyScale.greyMaterial){
			var list = GetComponentsInChildren<Graphic>();
			foreach(var g in list){
				if(g as TMP_Text){
					texts.Add(new Element(){color = g.color, graphic = g});
					continue;
				}
				graphics.Add(new Element(){material = g.material, graphic = g});
			}
		}
		if(GreyScale.greyMaterial){
			foreach(var g in graphics){
				g.graphic.material = GreyScale.greyMaterial;
				g.graphic.SetMaterialDirty();
			}
		}
		StartCoroutine(SetGrey());
	}

	IEnumerator SetGrey(){
		yield return new WaitForUpdate();
		foreach(var t in texts){
			t.graphic.color = GreyScale.GetGreyColor(t.color);
			t.graphic.SetAllDirty();
		}
	}
	
	private void OnDisable() {
		StopAllCoroutines();
		foreach(var g in graphics){
			g.graphic.material = g.material;
			g.graphic.SetMaterialDirty();
		}
		graphics.Clear();
		foreach(var g in texts){
			g.graphic.color = g.color;
			g.graphic.SetAllDirty();
		}
		texts.Clear();
	}
}
