namespace Game
{
	/// <summary>
	/// An effect recorded during a run, at a normalized route time.
	/// </summary>
	public class GameSceneEffectData
	{
		public float m_Time;
		public DanceEffectCategory m_EffectCategory;
		public int m_Index;
	}
}
