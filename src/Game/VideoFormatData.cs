using UnityEngine;

namespace Game
{
	/// <summary>
	/// How the video popup shows a clip; the popup takes the defaults when no format is set.
	/// </summary>
	public class VideoFormatData
	{
		public bool showUiPopup;
		public Vector2 videoSize;
		public bool isLoop;
		public bool needMusic;
	}
}
