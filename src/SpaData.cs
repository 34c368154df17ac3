using UnityEngine;
using ZenmeNia;

/// <summary>
/// The spa's shared state, one per container: whether a tool may be dragged now, the character
/// the tools work on (registered by the scene), the steam particle, and the face mask's target
/// points on the face texture.
/// </summary>
public class SpaData
{
	public static SpaData Instance{
		get{ return TallenorRoot.GetInstance<SpaData> (); }
	}

	public static SpaCharacterControl CharacterControl{
		get{ return Instance.m_CharacterControl; }
	}

	/// <summary>
	/// The steam particle, loaded under the character the first time a steamer asks for it.
	/// </summary>
	public static SpaParticleControl Particle{
		get{
			SpaData _data = Instance;
			if (_data.m_Particle == null) {
				_data.m_Particle = TallenorLoad.InstantiateOrCreate<SpaParticleControl> ("Spa/SpaParticle", _data.m_CharacterControl.transform);
			}
			return _data.m_Particle;
		}
	}

	public bool canDrag;
	public SpaCharacterControl m_CharacterControl;
	SpaParticleControl m_Particle;

	/// <summary>
	/// Forehead, both cheeks, nose and chin, as UV on the face texture; SpaGuide's icons follow
	/// this order.
	/// </summary>
	public SpaItemData m_PouchData = new SpaItemData (new Vector2 (0.5f, 0.8f), new Vector2 (0.25f, 0.5f), new Vector2 (0.75f, 0.5f), new Vector2 (0.5f, 0.55f), new Vector2 (0.5f, 0.2f));
}
