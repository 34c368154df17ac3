using strange.extensions.injector.impl;
using Game;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// The game's container: one [Inject]-filled instance per class, with the framework's
	/// interfaces and base types bound to the game's classes. Views inject from the same binder.
	/// </summary>
	public static class TallenorRoot
	{
		public static InjectionBinder Binder{ get; private set; }

		public static void Init(){
			Binder = new InjectionBinder ();
			InjectionBinder.Current = Binder;

			Binder.Bind<ITallenorStoreConfigData, StoreConfigData> ();
			Binder.Bind<TallenorStoreConfigData, StoreConfigData> ();
			Binder.Bind<TallenorAudioBaseData, GameAudioData> ();
			Binder.Bind<TallenorGlobalData, GameGlobalData> ();
			// One dance-contest state for the scene and its popups.
			Binder.Bind<GameDanceData, GameDanceData> ();
			Binder.Bind<ITallenorMakeupData, GameMakeupFaceData> ();

			TallenorRoleControl _roleControl = new GameObject ("TallenorRoleControl").AddComponent<TallenorRoleControl> ();
			Object.DontDestroyOnLoad (_roleControl.gameObject);
			Binder.BindInstance<TallenorRoleControl> (_roleControl);
		}

		public static T GetInstance<T>(){
			if (Binder == null) {
				Init ();
			}
			return Binder.GetInstance<T> ();
		}
	}
}
