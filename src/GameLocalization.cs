using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's texts, read once from Resources/localization (key=value lines). A missing key
/// gives the key itself.
/// </summary>
public static class GameLocalization
{
	static Dictionary<string, string> s_Texts;

	public static string Get(string pKey)
	{
		if (s_Texts == null) {
			Load ();
		}
		string _result;
		return s_Texts.TryGetValue (pKey, out _result) ? _result : pKey;
	}

	static void Load()
	{
		s_Texts = new Dictionary<string, string> ();
		TextAsset _asset = Resources.Load<TextAsset> ("localization");
		foreach (string _line in _asset.text.Split ('\n')) {
			int _index = _line.IndexOf ('=');
			if (_index > 0) {
				s_Texts [_line.Substring (0, _index).Trim ()] = _line.Substring (_index + 1).Trim ();
			}
		}
	}
}
