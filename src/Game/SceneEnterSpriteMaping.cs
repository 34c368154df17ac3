using System;
using UnityEngine;

namespace Game
{
	/// <summary>
	/// A role and the scene-button icon shown while that role is current, as the Inspector holds it.
	/// </summary>
	[Serializable]
	public class SceneEnterSpriteMaping : SerializableMapping<GameRoleID, Sprite>
	{
	}
}
