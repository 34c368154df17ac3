using UnityEngine;

/// <summary>
/// The hints of the nail categories: one child named after each category's description.
/// </summary>
public class NailGuideControl : MonoBehaviour
{
	public void HideGuide(NailCategory pCategory)
	{
		Transform _guide = transform.Find (EnumDescAttribute.GetDesc (pCategory));
		if (_guide != null) {
			_guide.gameObject.SetActive (false);
		}
	}
}
