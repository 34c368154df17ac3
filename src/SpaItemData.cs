using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The target points of a spa tool on the face texture and which of them are reached. Clear
/// forgets the reached points and keeps the targets.
/// </summary>
public class SpaItemData
{
	public List<Vector2> m_PosData;
	public List<int> m_FinishedData = new List<int> ();

	public SpaItemData(params Vector2[] pPosData)
	{
		m_PosData = new List<Vector2> (pPosData);
	}

	public bool IsFinished(int pIndex)
	{
		return m_FinishedData.Contains (pIndex);
	}

	public void AddFinished(int pIndex)
	{
		if (!m_FinishedData.Contains (pIndex)) {
			m_FinishedData.Add (pIndex);
		}
	}

	public bool IsAllFinished()
	{
		return m_FinishedData.Count >= m_PosData.Count;
	}

	public void Clear()
	{
		m_FinishedData.Clear ();
	}
}
