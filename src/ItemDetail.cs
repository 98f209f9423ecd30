/*
 * Serializable item settings: the prefab, an item count defaulting to 36, a line material and
 * names.
 */
using UnityEngine;

[System.Serializable]
public class ItemDetail {
	public GameObject itemPrefab;
	public int totalItem=36;
	public Material lineRenderMat;
	public string[] listNames;
}
