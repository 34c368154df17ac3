using UnityEngine;
using UnityEngine.UI;

namespace Game
{
	/// <summary>
	/// The head image of the character info bar: the player's small avatar, which other views
	/// (the player's leaderboard row) copy.
	/// </summary>
	public class CharacterInfoBarHeadImageControl : MonoBehaviour
	{
		[SerializeField]
		private Image m_SmallAvatar;

		public void SetSmallAvatarImage(Image pImage)
		{
			pImage.sprite = m_SmallAvatar.sprite;
		}
	}
}
