/*
 * Serializable pair of a name and a prefab, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class RecycleObject{
	[SerializeField]
	public string name;
	[SerializeField]
	public GameObject prefab;
}
