using UnityEngine;
using ZenmeNia;

/// <summary>
/// The finger that shows how to brush colour on: it strokes from m_From to m_To over the hair,
/// back and forth, until hidden.
/// </summary>
public class HairPaintGuide : MonoBehaviour
{
	[SerializeField]
	private Transform m_From;

	[SerializeField]
	private Transform m_To;

	private CCGuideManager m_Guide;

	public void PlayGuide()
	{
		if (m_Guide == null)
		{
			m_Guide = CCGuideManager.Create(transform);
		}
		m_Guide.ShowFinger(m_From.position, m_To.position, true);
	}

	public void HideGuide()
	{
		if (m_Guide != null)
		{
			m_Guide.HideFinger();
		}
	}
}
