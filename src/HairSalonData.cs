using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hair salon's shared state for one visit: the tool steps done, the shampoo foam on the head
/// (oil; the shower washes it off, leaving the scene removes what is left) and the role's salon
/// animations.
/// </summary>
public class HairSalonData
{
	static HairSalonData m_Instance;

	public static HairSalonData Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new HairSalonData();
			}
			return m_Instance;
		}
	}

	public CCAnimationData CA_Salon_Standby = new CCAnimationData("salon_standby");

	/// <summary>
	/// 眨眼睛: blinking.
	/// </summary>
	public CCAnimationData CA_Salon_Zhayanjing = new CCAnimationData("salon_zhayanjing");

	/// <summary>
	/// 照镜子: looking in the mirror.
	/// </summary>
	public CCAnimationData CA_Salon_Zhaojingzi = new CCAnimationData("salon_zhaojingzi");

	public GameObject oil;

	List<HairsalonCategory> m_FinishedCategories = new List<HairsalonCategory>();

	/// <summary>
	/// A new visit: no step done yet.
	/// </summary>
	public void Init()
	{
		m_FinishedCategories.Clear();
		oil = null;
	}

	public void AddFinishedCategory(HairsalonCategory pCategory)
	{
		if (!m_FinishedCategories.Contains(pCategory))
		{
			m_FinishedCategories.Add(pCategory);
		}
	}

	public bool IsFinished(HairsalonCategory pCategory)
	{
		return m_FinishedCategories.Contains(pCategory);
	}
}
