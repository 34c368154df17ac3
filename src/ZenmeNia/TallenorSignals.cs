using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Signals shared by views that are not injected. DressClothState keeps the last value sent on
	/// DressClothStateSignal.
	/// </summary>
	public static class TallenorSignals
	{
		public static readonly Signal GameCoinsUpdate = new Signal ();
		public static readonly Signal MapCacheStarAddSignal = new Signal ();
		public static readonly Signal MapCacheStarFullSignal = new Signal ();
		public static readonly Signal MapBuildDragSignal = new Signal ();
		public static readonly Signal<bool> DressClothStateSignal = new Signal<bool> ();

		public static bool DressClothState{ get; private set; }

		static TallenorSignals(){
			DressClothStateSignal.AddListener (pState => DressClothState = pState);
		}
	}
}
