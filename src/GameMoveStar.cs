/*
 * Animates one collectible star. init slides the star's parent in from a side position, plays a
 * drop animation with sound and particles, and after about eight more seconds flies the star on a
 * curved path to an end transform. initGym skips the drop and flies at once. MoveToEnd runs the
 * flight at most once, whether the timer or a caller triggers it. It raises StartMoveEvent before
 * the flight and EndMoveEvent with the star's value after 0.6 s, then destroys the parent.
 */
using UnityEngine;
using System.Collections;
using System;
using ZenmeNia;
using Game;
using TabTale;


public class GameMoveStar : GameView
{
	public bool mIsCanPress { get; set; }

	[HideInInspector]
	public int m_StatusValue;
	[HideInInspector]
	public int KeyIndex;
	private Vector3 m_StartPos;
	private Transform m_EndTransform;
	[SerializeField]
	private ParticleSystem m_DownParticle;

	[SerializeField]
	private UnityEngine.UI.Image icon;

	private bool mIsFinished;
	
	[HideInInspector]
	public bool IsRemoved;

	[HideInInspector]
	public	bool isAdded;

	private Transform m_Parent;
	
	private Coroutine m_DownCoroutine;

	public System.Action<GameMoveStar> StartMoveEvent
			= delegate(GameMoveStar t){};
	public System.Action<int> EndMoveEvent 
			= delegate(int t){};

	protected override void AddListeners ()
	{
		base.AddListeners ();
	}
	
	protected override void RemoveListeners ()
	{
		base.RemoveListeners ();		
	}	
		
	protected override void Start ()
	{
		base.Start ();	
	}

	public void SetSprite (string name)
	{
		TallenorSprite.SetSprite (icon, name);
	}
	
	public void init(Vector3 pStartPos, Transform endTransform, int starValue, int index)
	{
		KeyIndex = index;
		m_StartPos = pStartPos;
		m_EndTransform = endTransform;
		m_StatusValue = starValue;
		InitOffset();
		m_DownCoroutine = StartCoroutine(moveStart());
	}

	public void initGym(Vector3 pStartPos, Transform endTransform, int starValue)
	{
		m_StartPos = pStartPos;
		m_EndTransform = endTransform;
		m_StatusValue = starValue;
		m_Parent = transform.parent;
		MoveToEnd ();
	}
	
	private void InitOffset()
	{
		m_Parent = transform.parent;
		// A start position left of -30 mirrors the parent around Y. Positions beyond ±30 start
		// from ±130 and the rest from 65, and the parent then slides to the start x over 1 s.
		if(m_StartPos.x < -30f)
		{
			m_Parent.localEulerAngles = new Vector3(0,180,0);
		}
		float offSetX = UnityEngine.Random.Range (-20f, 20f);
		offSetX = 0;
		if(m_StartPos.x > 30f)
		{
			m_Parent.SetLocal_X (130f + offSetX);
		}
		else if(m_StartPos.x < -30f)
		{
			m_Parent.SetLocal_X (-130f + offSetX);
		}
		else
		{
			m_Parent.SetLocal_X (65f + offSetX);
		}
		LeanTween.moveLocalX (m_Parent.gameObject, m_StartPos.x, 1f);
	}
	
	private IEnumerator moveStart( )
	{
		GetComponentInChildren<Animation>().Play();
		yield return new WaitForSeconds (0.27f);
		TallenorAudio.PlaySound (TallenorAudioID.Coins_Drop);
		yield return new WaitForSeconds (0.73f);
		m_DownParticle.Play ();
		yield return new WaitForSeconds (7f);
		MoveToEnd ();
	}

	public void MoveToEnd ()
	{
		if(mIsFinished)
		{
			return;
		}

		mIsFinished = true;
		// This stops the drop sequence, so its sound, particles and timed MoveToEnd do not fire
		// after the flight has begun.
		if(m_DownCoroutine != null)
		{
			StopCoroutine (m_DownCoroutine);
		}
		StartMoveEvent (this);
		StartCoroutine(IMoveToEnd());
	}
	
	private IEnumerator IMoveToEnd()
	{
		StopCoroutine("PlayShake");
		m_DownParticle.Play ();
		if(m_Parent != null)
		{
			// Cancels the parent's slide tween so it cannot move the star during the flight.
			LeanTween.cancel(m_Parent.gameObject);
		}
		GetComponentInChildren<Animation>().Stop();
		
		// The path is start, two equal control points, then the end. The control point sits at
		// world y 0, 0.3 left of the horizontal midpoint, so the star arcs toward y 0.
		float x = (transform.position.x + m_EndTransform.position.x) / 2f;
		Vector3 MiddlePos = new Vector3(x-0.3f,0,transform.position.z);
		Vector3[] paths= {transform.position, MiddlePos, MiddlePos,
			m_EndTransform.position};
		LeanTween.move (gameObject, paths, 0.6f);
		LeanTween.scale(gameObject, Vector3.one * 0.52f, 0.6f);
		yield return new WaitForSeconds (0.6f);
		if(EndMoveEvent != null)
			EndMoveEvent(m_StatusValue);
		isAdded = true;
		// Destroying the parent also removes this star, which is its child.
		Destroy(m_Parent.gameObject);
		TallenorAudio.PlaySound (TallenorAudioID.Coins_Drop);
	}	

	private IEnumerator PlayShake()
	{
		while(true)
		{
			int time = UnityEngine.Random.Range(3, 5);
			yield return new WaitForSeconds(time);
		}
	}
}
