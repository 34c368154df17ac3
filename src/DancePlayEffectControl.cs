using UnityEngine;

/// <summary>
/// The effects of a dance run, held by the "DancePlayEffectControl" prefab: scene effects the route
/// fires, trails on the board and on the dancer's hand, the crowd's cheers, and the light patterns
/// drawn through the dancer's shadow projector. All effects follow the run's animation speed.
/// </summary>
public class DancePlayEffectControl : MonoBehaviour
{
	public ParticleSystem[] sceneEffects = new ParticleSystem[0];
	public ParticleSystem[] skateboardEffects = new ParticleSystem[0];
	public ParticleSystem[] handEffects = new ParticleSystem[0];
	public ParticleSystem[] cheerEffects = new ParticleSystem[0];
	public Texture[] shadowTextures = new Texture[0];

	/// <summary>
	/// The shadow projector's material, handed over by the scene.
	/// </summary>
	[HideInInspector]
	public Material shadowMat;

	public void SetEffectSpeed(float pSpeed)
	{
		foreach (ParticleSystem _effect in GetComponentsInChildren<ParticleSystem> (true)) {
			ParticleSystem.MainModule _main = _effect.main;
			_main.simulationSpeed = pSpeed;
		}
	}

	public void PlaySceneEffectByIndex(int pIndex)
	{
		PlayEffect (sceneEffects, pIndex, null);
	}

	/// <summary>
	/// The trail moves under the board, so it follows it.
	/// </summary>
	public void PlaySkateboardEffectByIndex(int pIndex, Transform pSkateboard)
	{
		PlayEffect (skateboardEffects, pIndex, pSkateboard);
	}

	public void StopSkateboardEffectByIndex(int pIndex)
	{
		if (pIndex < skateboardEffects.Length) {
			skateboardEffects [pIndex].Stop ();
		}
	}

	/// <summary>
	/// The trail follows the dancer's hand bone, or the dancer when the model has none.
	/// </summary>
	public void PlayHandEffectByIndex(int pIndex, Transform pPlayer)
	{
		Transform _hand = pPlayer.FindNode ("Bip001 R Hand", true);
		PlayEffect (handEffects, pIndex, _hand != null ? _hand : pPlayer);
	}

	public void PlayCheerEffectByIndex(int pIndex)
	{
		PlayEffect (cheerEffects, pIndex, null);
	}

	public void SetShadowTextureByIndex(int pIndex)
	{
		if (pIndex < shadowTextures.Length) {
			shadowMat.SetTexture ("_ShadowTex", shadowTextures [pIndex]);
		}
	}

	/// <summary>
	/// An index the prefab has no effect for plays nothing.
	/// </summary>
	void PlayEffect(ParticleSystem[] pEffects, int pIndex, Transform pFollow)
	{
		if (pIndex >= pEffects.Length) {
			return;
		}
		ParticleSystem _effect = pEffects [pIndex];
		if (pFollow != null) {
			_effect.transform.SetParent (pFollow, false);
			_effect.transform.localPosition = Vector3.zero;
		}
		_effect.Stop ();
		_effect.Play ();
	}
}
