using System.Collections.Generic;
using Game;
using UnityEngine;
using ZenmeNia;

/// <summary>
/// The spa's character: the current role built under this object with its saved looks, its face
/// collider and the paint kit the face mask paints with. The face starts with a layer of dirt per
/// step; a finished step erases its layer. Turns the face to the camera and closes the eyes while
/// a tool works, and shows the face mask's target points still to reach.
/// </summary>
public class SpaCharacterControl : MonoBehaviour
{
	/// <summary>
	/// The face layer each step cleans, with the dirt texture it starts with.
	/// </summary>
	static readonly Dictionary<SpaCategory, string> s_LayerProperties = new Dictionary<SpaCategory, string> {
		{ SpaCategory.Steam, "_LayerTex1" },
		{ SpaCategory.Pouch, "_LayerTex2" },
	};

	public Vector3 oriEulerAngles;

	[SerializeField]
	SpaGuide m_PouchGuide;
	[SerializeField]
	ParticleSystem m_FaceEffect;

	public TallenorRoleEntity Role{ get; private set; }
	public Collider HeadCollider{ get; private set; }
	public TallenorMakeupPaintKit MainPaintKit{ get; private set; }
	public CCCharacterAnimation spaAnimtion{ get; private set; }
	public bool EyeOpenEnable{ get; private set; }

	Material m_FaceMaterial;

	public void Init(Vector3 pPos, string pName)
	{
		GameGlobalData _globalData = TallenorRoot.GetInstance<GameGlobalData> ();
		Role = TallenorRoot.GetInstance<TallenorRoleControl> ().CreateTempRole (_globalData.GetRoleName (_globalData.curRole), pName, transform, false);
		Role.transform.localPosition = pPos;
		Role.transform.localEulerAngles = oriEulerAngles;
		TallenorRoot.GetInstance<GameHomeData> ().SetCurRoleLooks (Role, _globalData);

		SkinnedMeshRenderer _head = Role.Body.GetRenderer (TallenorRoleRendererID.Head);
		MeshCollider _collider = TallenorLoad.GetOrAddComponent<MeshCollider> (_head);
		_collider.sharedMesh = _head.sharedMesh;
		HeadCollider = _collider;

		m_FaceMaterial = _head.material;
		foreach (KeyValuePair<SpaCategory, string> _layer in s_LayerProperties) {
			m_FaceMaterial.SetTexture (_layer.Value, Resources.Load<Texture2D> ("Spa/face_" + _layer.Key.ToString ().ToLower ()));
		}

		MainPaintKit = new TallenorMakeupPaintKit (m_FaceMaterial, null);
		MainPaintKit.CurrentBrush = new TallenorMakeupBrush (Resources.Load<Texture2D> ("Spa/pouch_brush"));
		MainPaintKit.CurrentPattern = new TallenorMakeupPattern (Resources.Load<Texture2D> ("Spa/pouch_pattern"), TallenorMakeupPattern.FillMode.CanvasArea);
		MainPaintKit.SetCurrentCanvasLayer (0);

		spaAnimtion = TallenorLoad.GetOrAddComponent<CCCharacterAnimation> (Role);
		spaAnimtion.animator = Role.Animation.animator;
		spaAnimtion.Play (GameAnimatorData.Face_standby);
		EyeOpenEnable = true;

		if (m_FaceEffect == null) {
			m_FaceEffect = _head.gameObject.AddComponent<ParticleSystem> ();
		}
	}

	public void FaceToCamera()
	{
		LeanTween.rotateLocal (Role.gameObject, oriEulerAngles, 0.2f);
	}

	/// <summary>
	/// Closed eyes while the steam or the mask is on the face.
	/// </summary>
	public void SetEyeOpenEnable(bool pEnable)
	{
		EyeOpenEnable = pEnable;
		Role.Animation.animator.SetFloat ("EyeOpen", pEnable ? 1f : 0f);
	}

	public bool IsTouchFace(Vector3 pScreenPos)
	{
		return CCCollider.GetColliderHit (HeadCollider, pScreenPos).collider != null;
	}

	/// <summary>
	/// Shows the guide icons of the face mask's target points not reached yet.
	/// </summary>
	public void ShowPouchGuide()
	{
		m_PouchGuide.gameObject.SetActive (true);
		m_PouchGuide.InitState (SpaData.Instance.m_PouchData.m_FinishedData);
	}

	public void HidePouchGuide()
	{
		m_PouchGuide.gameObject.SetActive (false);
	}

	/// <summary>
	/// Takes the step's layer off the face.
	/// </summary>
	public void EraseTextures(SpaCategory pCategory)
	{
		string _property;
		if (s_LayerProperties.TryGetValue (pCategory, out _property)) {
			m_FaceMaterial.SetTexture (_property, null);
		}
	}

	public void PlayFaceEffect()
	{
		m_FaceEffect.Play ();
	}
}
