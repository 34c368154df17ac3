using UnityEngine;
using Game;
using ZenmeNia;

/// <summary>
/// A skateboard in the scene: its model under an Animator (the board plays the same states as its
/// rider) and the board's look, texture and colour, from its SkateboardItemData.
/// </summary>
public class SkateboardControl : MonoBehaviour
{
	public TallenorRoleAnimation Animation;
	public SkateboardItemData boardData;

	/// <summary>
	/// The current role's own board.
	/// </summary>
	public static SkateboardControl Create(Transform pParent)
	{
		return Create (TallenorRoot.GetInstance<GameGlobalData> ().curRoleInfos.BoardItemData, pParent);
	}

	public static SkateboardControl Create(SkateboardItemData pBoardData, Transform pParent)
	{
		GameObject _board = new GameObject ("Skateboard");
		_board.transform.SetParent (pParent, false);
		SkateboardControl _control = _board.AddComponent<SkateboardControl> ();
		_control.boardData = pBoardData;

		Transform _model = new GameObject ("model").transform;
		_model.SetParent (_board.transform, false);
		_control.Animation = _board.AddComponent<TallenorRoleAnimation> ();
		_control.Animation.animator = _model.gameObject.AddComponent<Animator> ();

		SkinnedMeshRenderer _renderer = TallenorRoleControl.CreateRenderer (_model, "board");
		_renderer.sharedMaterial = Resources.Load<Material> ("skateboard/materials/" + _control.GetBoardId ());
		return _control;
	}

	/// <summary>
	/// Texture 3, colour 2 gives "skateboard_003_02".
	/// </summary>
	string GetBoardId()
	{
		return string.Format ("skateboard_{0:D3}_{1:D2}", boardData.texture_index, boardData.color_index);
	}
}
