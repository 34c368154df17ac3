using System;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// The hand's nails (the colliders under this object, each with its renderer): a nail under the
/// finger's screen point takes the chosen pattern's texture.
/// </summary>
public class NailControl : MonoBehaviour
{
	Texture2D m_Pattern;

	public void SetPaintPattern(NailCategory pCategory, int pTextureIndex)
	{
		m_Pattern = Resources.Load<Texture2D> (new NailItemData { category = pCategory, texture_index = pTextureIndex }.GetTexturePath ());
	}

	/// <summary>
	/// onPainted runs when the point is over a nail.
	/// </summary>
	public void Paint(Vector3 pScreenPos, Action pOnPainted)
	{
		foreach (Collider _nail in GetComponentsInChildren<Collider> ()) {
			if (CCCollider.GetColliderHit (_nail, pScreenPos).collider != null) {
				_nail.GetComponent<Renderer> ().material.mainTexture = m_Pattern;
				if (pOnPainted != null) {
					pOnPainted ();
				}
				return;
			}
		}
	}
}
