using System;
using System.Collections.Generic;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// The spa's steps in order. InitCategory starts the first; a tapped category button (named after
/// its category) switches to that step; a tool that finishes its step adds its share to the
/// progress and moves on to the next step not yet done.
/// </summary>
public class SpaCategoryControl : TabTale.GameView
{
	[Inject]
	public SpaCategorySignal m_CategorySignal{ get; set; }

	[Inject]
	public SpaToNextStepSignal m_NextStepSignal{ get; set; }

	[Inject]
	public ProcessBarAddSignal processAddSignal{ get; set; }

	[Inject]
	public TallenorUIButtonClickSignal uiButtonClickSignal{ get; set; }

	[SerializeField]
	SpaCategory[] m_Categories = new SpaCategory[] { SpaCategory.Steam, SpaCategory.Pouch };

	List<SpaCategory> m_FinishedCategories = new List<SpaCategory> ();

	protected override void AddListeners()
	{
		base.AddListeners ();
		m_NextStepSignal.AddListener (OnStepFinished);
		uiButtonClickSignal.AddListener (OnButtonClick);
	}

	protected override void RemoveListeners()
	{
		m_NextStepSignal.RemoveListener (OnStepFinished);
		uiButtonClickSignal.RemoveListener (OnButtonClick);
		base.RemoveListeners ();
	}

	public void InitCategory()
	{
		m_FinishedCategories.Clear ();
		m_CategorySignal.Dispatch (m_Categories [0]);
	}

	void OnButtonClick(TallenorUINormalButton pButton)
	{
		SpaCategory _category;
		if (Enum.TryParse (pButton.ButtonKey, out _category) && Array.IndexOf (m_Categories, _category) >= 0) {
			m_CategorySignal.Dispatch (_category);
		}
	}

	/// <summary>
	/// A step counts once; the steps share the full bar (100), the last one filling it.
	/// </summary>
	void OnStepFinished(SpaCategory pCategory)
	{
		if (m_FinishedCategories.Contains (pCategory)) {
			return;
		}
		m_FinishedCategories.Add (pCategory);
		int _done = m_FinishedCategories.Count;
		processAddSignal.Dispatch (100 * _done / m_Categories.Length - 100 * (_done - 1) / m_Categories.Length);

		int _index = Array.IndexOf (m_Categories, pCategory);
		for (int i = 1; i < m_Categories.Length; i++) {
			SpaCategory _next = m_Categories [(_index + i) % m_Categories.Length];
			if (!m_FinishedCategories.Contains (_next)) {
				m_CategorySignal.Dispatch (_next);
				return;
			}
		}
	}
}
