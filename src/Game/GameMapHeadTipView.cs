/*
 * Makes a tip object follow a bone on screen. Each LateUpdate it projects the bone to screen space
 * and back into the world at a fixed depth, keeps the tip's own height, and eases toward that
 * point. SetBone must be called first, or the tip stays where it is.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using strange.extensions.injector.api;
using ZenmeNia;
using TabTale;

namespace Game
{
	public class GameMapHeadTipView : GameView
	{
		[SerializeField]
		Transform mTipTrans;
		
		Transform mFollowTran;

		float tZ = 0;

		void OnEnable()
		{
			
		}

		void OnDisable()
		{
			
		}

		public void SetBone(Transform pTrans)
		{
			mFollowTran = pTrans;
			// Records the tip's depth relative to the camera once, so later projections keep it on
			// that plane.
			tZ = mTipTrans.position.z - Camera.main.transform.position.z;
		}

		public void SetTipEnable(bool pEnable)
		{
			mTipTrans.gameObject.SetActive(pEnable);
		}

		void LateUpdate()
		{
			if (null != mFollowTran) {

				Vector3 tPos = Camera.main.WorldToScreenPoint(mFollowTran.position);
				// Replaces the bone's screen depth with the stored depth, so only the bone's
				// screen X and Y carry through.
				tPos.z = -tZ;
				Vector3 tNewTipPos = Camera.main.ScreenToWorldPoint(tPos);
				tNewTipPos.y = mTipTrans.position.y;


				// perform smoothing
				tNewTipPos = Vector3.Lerp(
					mTipTrans.position,
					tNewTipPos,
					Time.deltaTime*5);

				// Lerping by deltaTime*5 closes about 5% of the gap per frame at 100 fps, which
				// smooths the movement.
				mTipTrans.position = tNewTipPos;
			}		
		}

	}
}
