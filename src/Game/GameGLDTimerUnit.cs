using System;
using System.Collections.Generic;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The game's timers by id; an id without a timer gives null.
	/// </summary>
	public class GameGLDTimerUnit
	{
		readonly Dictionary<GameGLDTimerID, GameGLDTimerData> m_Timers = new Dictionary<GameGLDTimerID, GameGLDTimerData> ();

		public GameGLDTimerUnit(){
			m_Timers.Add (GameGLDTimerID.DailyGift, new GameGLDTimerData ("GLDTimer_DailyGift", TimeSpan.FromDays (1)));
		}

		public ITallenorTimerData GetTimerData(GameGLDTimerID pTimerID){
			GameGLDTimerData _result;
			m_Timers.TryGetValue (pTimerID, out _result);
			return _result;
		}
	}
}
