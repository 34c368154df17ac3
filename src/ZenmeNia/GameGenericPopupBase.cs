/*
 * Adds a fly-in to the generic popup. When a start transform was set through the chainable
 * SetStartPosition, showing the popup moves its scale parent from that object's on-screen spot to
 * its normal position, and closing moves it back. Clean also unloads unused assets.
 */
using UnityEngine;


namespace ZenmeNia
{
	public class GameGenericPopupBase : TallenorGenericPopupBase
	{
		private Transform mStartTranstion;
		private Camera mCamera;
		private Vector3 StartPos;

		public GameGenericPopupBase()
		{
		}

		protected override void ShowPopup()
		{
			base.ShowPopup();

			// Without a start transform, the popup shows in place with no movement tween.
			if (this.mStartTranstion != null) {
				if (null == mCamera)
				{
					// Falls back to the main UI camera when SetCamera was not called.
					mCamera = TallenorMainController.UICamera;
				}

				Vector3 pos = mCamera.WorldToViewportPoint(mStartTranstion.position);

				// Converts through viewport space because the source object is seen by one camera
				// and the popup by the "DialogCanvas Camera", so both appear at the same screen
				// spot.
				StartPos = GameObject.Find("DialogCanvas Camera").GetComponent<Camera>().ViewportToWorldPoint (pos);
			
				Vector3 EndPos = m_ScaleParent.transform.position;
				// Keeps the popup's own depth so only X and Y animate.
				StartPos.z = EndPos.z;

				m_ScaleParent.transform.position  = StartPos;

				// OnMoveFinished is a virtual hook that subclasses can override to act once the
				// popup has arrived.
				LeanTween.move(m_ScaleParent.gameObject, EndPos, mNormalAniTime).setEase(LeanTweenType.easeInOutSine).setOnComplete(OnMoveFinished);
			}

		}

		protected virtual void OnMoveFinished()
		{
			
		}

		protected override void Clean()
		{
			base.Clean();

			Resources.UnloadUnusedAssets();
		}

		protected override void CloseBtnClick()
		{
			base.CloseBtnClick();
			if (this.mStartTranstion != null) {
				// Reuses the StartPos stored by ShowPopup, so this return move assumes the popup
				// was shown with the same start transform.
				LeanTween.move (m_ScaleParent.gameObject, StartPos, mNormalAniTime).setEase (LeanTweenType.easeInOutSine); 
			}
		}

		/// <summary>
		/// 设置弹窗的起始物体，设置后弹窗会从该物体的位置缓慢移动到最终位置显示
		/// </summary>
		/// <param name="pStartTrans"></param>
		/// <returns></returns>
		public GameGenericPopupBase SetStartPosition(Transform pStartTrans)
		{
			mStartTranstion = pStartTrans;
			return this;
		}

		/// <summary>
		/// 设置摄像机
		/// </summary>
		/// <param name="pCamera"></param>
		/// <returns></returns>
		public GameGenericPopupBase SetCamera(Camera pCamera)
		{
			mCamera = pCamera;
			return this;
		}
	}
}
