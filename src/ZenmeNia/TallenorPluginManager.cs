using Game;

namespace ZenmeNia
{
	/// <summary>
	/// Device settings the plugins report; the language picks fonts and strings.
	/// </summary>
	public class TallenorPluginManager
	{
		public TallenorLanguage Language{ get; set; }
	}
}
