/*
 * Keeps the balance in memory and writes it under one PlayerPrefs key after each change, unless
 * the caller opts out.
 */
using System.Collections.Generic;
using UnityEngine;
using ZenmeNia;

namespace Game
{
	/// <summary>
	/// The main role's gold, saved in PlayerPrefs.
	/// </summary>
	public class GameGLDRoleProfileUnit
	{
		const string CurrencyKey = "GLD_MainRoleCurrency";

		public readonly GameGLDRoleProfile MainRoleProfile = new GameGLDRoleProfile ();

		public GameGLDRoleProfileUnit(){
			// Read once at construction; without a saved value the balance starts at 0.
			MainRoleProfile.Currency.Value = PlayerPrefs.GetInt (CurrencyKey, 0);
		}

		public int MainRoleCurrencyAmount{
			get{ return MainRoleProfile.Currency.Value; }
		}

		public void IncreaseMainRoleCurrency(int pAmount, bool pSave = true, string pReason = ""){
			MainRoleProfile.Currency.Value += pAmount;
			// With pSave false, the new amount lives only in memory until a later save.
			if (pSave) {
				Save ();
			}
		}

		public void DecreaseMainRoleCurrency(int pAmount){
			MainRoleProfile.Currency.Value -= pAmount;
			Save ();
		}

		void Save(){
			PlayerPrefs.SetInt (CurrencyKey, MainRoleProfile.Currency.Value);
			PlayerPrefs.Save ();
		}

		/// <summary>
		/// Logs the event with the balance the caller passes; it neither reads nor changes the
		/// stored amount.
		/// </summary>
		public static void SendGoldFlurry(string pEvent, string pSource, int pBalance){
			Dictionary<string, object> _dic = new Dictionary<string, object> ();
			_dic.Add ("Source", pSource);
			_dic.Add ("Balance", pBalance);
			TallenorFlurry.LogEvent (pEvent, _dic);
		}
	}
}
