using UnityEngine;

namespace Game
{
	/// <summary>
	/// Marks the root of a stage model (floor, backdrop, decoration, route) so the stage design
	/// finds and removes the shown model before it places the chosen one.
	/// </summary>
	public class GameDanceStageItemTag : MonoBehaviour
	{
	}
}
