/*
 * Holds two fixed lookup tables, built once in the constructor, that turn an animation state or
 * clip name into a sound name: one for the character's own move sounds and one for the skateboard
 * sounds that go with the same moves. Callers read them through three getters. The character table
 * can be read bare or with a "dance/" folder prefix, while the skateboard table is only read with
 * that prefix. Any name missing from a table yields an empty string rather than an error, so
 * callers can test for empty to skip playback.
 */
using System.Collections.Generic;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// 节奏音游的音效数据.
/// </summary>
public class DanceAudioData {
	//动作音效映射
	private Dictionary<string,string> playerAnimAudioDic;

	//滑板音效映射
	private Dictionary<string,string> skateAnimAudioDic;

	/// <summary>
	/// Both tables are filled here, so every getter can assume they are non-null once the object
	/// exists.
	/// </summary>
	public DanceAudioData()
	{
		InitAudioData();
	}

	/// <summary>
	/// 初始化动作字典.
	/// </summary>
	private void InitAudioData()
	{
		// Keys must be unique, because Dictionary.Add throws ArgumentException on a repeated key
		// and construction would fail. Several keys share one value: arena_barrier03 and
		// arena_barrier07 both map to player@arena_barrier01-02, so a sound name is not enough to
		// recover the state.
		playerAnimAudioDic = new Dictionary<string, string>();

		playerAnimAudioDic.Add("arena_banister010","player@banisters01");
		playerAnimAudioDic.Add("arena_banister020","player@banisters01-01");
		playerAnimAudioDic.Add("arena_banister030","player@banisters01-02");
		playerAnimAudioDic.Add("arena_banister040","player@banisters01-03");
		playerAnimAudioDic.Add("arena_banister050","player@banisters01-04");
		playerAnimAudioDic.Add("arena_banister060","player@banisters01-05");
		playerAnimAudioDic.Add("arena_banister070","player@banisters01-06");
		playerAnimAudioDic.Add("arena_banister080","player@banisters01-12");

		playerAnimAudioDic.Add("arena_barrier01","player@arena_barrier01");
		playerAnimAudioDic.Add("arena_barrier02","player@arena_barrier01-01");
		playerAnimAudioDic.Add("arena_barrier03","player@arena_barrier01-02");
		playerAnimAudioDic.Add("arena_barrier04","player@arena_barrier01-03");
		playerAnimAudioDic.Add("arena_barrier05","player@arena_barrier01-04");
		playerAnimAudioDic.Add("arena_barrier06","player@arena_barrier01-05");
		playerAnimAudioDic.Add("arena_barrier07","player@arena_barrier01-02");
		playerAnimAudioDic.Add("arena_barrier08","player@arena_barrier01-03");

		playerAnimAudioDic.Add("arena_jump01","player@arena_jump01");
		playerAnimAudioDic.Add("arena_jump02","player@arena_jump01-01");
		playerAnimAudioDic.Add("arena_jump03","player@arena_jump01-02");
		playerAnimAudioDic.Add("arena_jump04","player@arena_jump01-03");
		playerAnimAudioDic.Add("arena_jump05","player@arena_jump01-04");
		playerAnimAudioDic.Add("arena_jump06","player@arena_jump01-05");
		playerAnimAudioDic.Add("arena_jump07","player@arena_jump01-06");
		playerAnimAudioDic.Add("arena_jump08","player@arena_jump01-07");

		playerAnimAudioDic.Add("arena_step01","player@arena_step01");
		playerAnimAudioDic.Add("arena_step02","player@arena_step02-01");
		playerAnimAudioDic.Add("arena_step03","player@arena_step01-04");
		playerAnimAudioDic.Add("arena_step04","player@arena_step04");
		playerAnimAudioDic.Add("arena_step05","player@arena_step06-07");
		playerAnimAudioDic.Add("arena_step06","player@arena_step06-09");
		playerAnimAudioDic.Add("arena_step07","player@arena_step01-07");
		playerAnimAudioDic.Add("arena_step08","player@arena_step04-01");

		playerAnimAudioDic.Add("arena_dance01","player@arena_dance01_narration");
		playerAnimAudioDic.Add("arena_dance02","player@arena_dance01_narration2");
		playerAnimAudioDic.Add("arena_dance03","player@arena_dance02_narration");
		playerAnimAudioDic.Add("arena_dance04","player@arena_run-04");

		playerAnimAudioDic.Add("arena_run","player@arena_run-02");

		playerAnimAudioDic.Add("arena_lose01","player@arena_lose01");
		playerAnimAudioDic.Add("arena_win01","player@arena_win01");
		playerAnimAudioDic.Add("arena_cheer","player@cheer");
		// This state reuses the arena_barrier02 sound, player@arena_barrier01-01.
		playerAnimAudioDic.Add("arena_standby_to_common_standby","player@arena_barrier01-01");




		// The skateboard table has keys the character table lacks, such as arena_run0 and the
		// banister names ending in 1 or 2. For those, GetAudioNameByAnimState returns empty while
		// GetSkateAudioNameByAnimClip still finds a board sound.
		skateAnimAudioDic = new Dictionary<string, string>();

		//循环动作滑轮音效
		skateAnimAudioDic.Add("arena_run","skateboard_wheel_rolling");
		// arena_run0 shares the rolling sound with arena_run, so either name gives the same loop.
		skateAnimAudioDic.Add("arena_run0","skateboard_wheel_rolling");
		skateAnimAudioDic.Add("arena_dance01","skateboard_wheel_rolling");
		skateAnimAudioDic.Add("arena_dance02","skateboard_wheel_rolling");
		skateAnimAudioDic.Add("arena_dance03","skateboard_wheel_rolling");
		skateAnimAudioDic.Add("arena_dance04","skateboard_wheel_rolling");

		//栏杆动作音效
		skateAnimAudioDic.Add("arena_banister010","player@banisters_sfx_jump");
		skateAnimAudioDic.Add("arena_banister020","player@banisters_sfx_jump");
		skateAnimAudioDic.Add("arena_banister030","player@banisters_sfx_jump");
		skateAnimAudioDic.Add("arena_banister040","player@banisters_sfx_jump");
		skateAnimAudioDic.Add("arena_banister050","player@banisters_sfx_jump");
		skateAnimAudioDic.Add("arena_banister060","player@banisters_sfx_jump");
		skateAnimAudioDic.Add("arena_banister070","player@banisters_sfx_jump");
		skateAnimAudioDic.Add("arena_banister080","player@banisters_sfx_jump");

		skateAnimAudioDic.Add("arena_banister011","player@banisters_sfx_loop");
		skateAnimAudioDic.Add("arena_banister021","player@banisters_sfx_loop");
		skateAnimAudioDic.Add("arena_banister031","player@banisters_sfx_loop");
		skateAnimAudioDic.Add("arena_banister041","player@banisters_sfx_loop");
		skateAnimAudioDic.Add("arena_banister051","player@banisters_sfx_loop");
		skateAnimAudioDic.Add("arena_banister061","player@banisters_sfx_loop");
		skateAnimAudioDic.Add("arena_banister071","player@banisters_sfx_loop");
		skateAnimAudioDic.Add("arena_banister081","player@banisters_sfx_loop");

		skateAnimAudioDic.Add("arena_banister012","skateboard_hitting_the_ground");
		skateAnimAudioDic.Add("arena_banister022","skateboard_hitting_the_ground");
		skateAnimAudioDic.Add("arena_banister032","skateboard_hitting_the_ground");
		skateAnimAudioDic.Add("arena_banister042","skateboard_hitting_the_ground");
		skateAnimAudioDic.Add("arena_banister052","skateboard_hitting_the_ground");
		skateAnimAudioDic.Add("arena_banister062","skateboard_hitting_the_ground");
		skateAnimAudioDic.Add("arena_banister072","skateboard_hitting_the_ground");
		skateAnimAudioDic.Add("arena_banister082","skateboard_hitting_the_ground");

		skateAnimAudioDic.Add("arena_barrier01","player@barrier_sfx");
		skateAnimAudioDic.Add("arena_barrier02","player@barrier_sfx");
		skateAnimAudioDic.Add("arena_barrier03","player@barrier_sfx");
		skateAnimAudioDic.Add("arena_barrier04","player@barrier_sfx");
		skateAnimAudioDic.Add("arena_barrier05","player@barrier_sfx");
		skateAnimAudioDic.Add("arena_barrier06","player@barrier_sfx");
		skateAnimAudioDic.Add("arena_barrier07","player@barrier_sfx");
		skateAnimAudioDic.Add("arena_barrier08","player@barrier_sfx");

		skateAnimAudioDic.Add("arena_jump01","player@jump_sfx");
		skateAnimAudioDic.Add("arena_jump02","player@jump_sfx");
		skateAnimAudioDic.Add("arena_jump03","player@jump_sfx");
		skateAnimAudioDic.Add("arena_jump04","player@jump_sfx");
		skateAnimAudioDic.Add("arena_jump05","player@jump_sfx");
		skateAnimAudioDic.Add("arena_jump06","player@jump_sfx");
		skateAnimAudioDic.Add("arena_jump07","player@jump_sfx");
		skateAnimAudioDic.Add("arena_jump08","player@jump_sfx");

		skateAnimAudioDic.Add("arena_step01","player@step_sfx");
		skateAnimAudioDic.Add("arena_step02","player@step_sfx");
		skateAnimAudioDic.Add("arena_step03","player@step_sfx");
		skateAnimAudioDic.Add("arena_step04","player@step_sfx");
		skateAnimAudioDic.Add("arena_step05","player@step_sfx");
		skateAnimAudioDic.Add("arena_step06","player@step_sfx");
		skateAnimAudioDic.Add("arena_step07","player@step_sfx");
		skateAnimAudioDic.Add("arena_step08","player@step_sfx");

		skateAnimAudioDic.Add("arena_standby_to_common_standby","skateboard_jump");
	}

	/// <summary>
	/// 获取动作对应的音效，主要针对角色动作播放的音效
	/// </summary>
	/// <returns>The audio name be state.</returns>
	/// <param name="pState">state.</param>
	public string GetAudioNameByAnimState(string pState)
	{
		// ContainsKey throws ArgumentNullException when pState is null, so callers must pass a
		// non-null name; an unknown name is handled below.
		if(playerAnimAudioDic.ContainsKey(pState))
		{
			return playerAnimAudioDic[pState];
		}
		else
		{
			// Empty, not null, marks a state that has no character sound.
			return string.Empty;
		}
	}

	/// <summary>
	/// 获取动作对应的带路径的音效.
	/// </summary>
	/// <returns>The Audio By Anim Clip name.</returns>
	/// <param name="pState">state.</param>
	public string GetAudioNameByAnimClip(string pState)
	{
		if(playerAnimAudioDic.ContainsKey(pState))
		{
			// The folder is prefixed only on a hit: arena_jump03 gives
			// dance/player@arena_jump01-02, while an unknown name gives an empty string without
			// the prefix.
			return "dance/" + playerAnimAudioDic[pState];
		}
		else
		{
			return string.Empty;
		}
	}

	/// <summary>
	/// Same lookup as GetAudioNameByAnimClip but against the skateboard table. For example,
	/// arena_banister041 gives dance/player@banisters_sfx_loop and arena_run gives
	/// dance/skateboard_wheel_rolling.
	/// </summary>
	public string GetSkateAudioNameByAnimClip(string pState)
	{
		if(skateAnimAudioDic.ContainsKey(pState))
		{
			return "dance/" + skateAnimAudioDic[pState];
		}
		else
		{
			return string.Empty;
		}
	}
}
