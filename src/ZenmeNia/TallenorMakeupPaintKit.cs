using System.Collections.Generic;
using UnityEngine;

namespace ZenmeNia
{
	/// <summary>
	/// Paints on a material's layer textures. Each canvas layer is a texture set on the target
	/// material ("_LayerTex0", "_LayerTex1"... or the makeup data's property for that layer); a layer
	/// already on the material is painted on further. Paint stamps the current brush at a texture
	/// coordinate, joined to the previous stamp until PaintEnd or setting CurrentBrush ends the
	/// stroke; every canvas pixel under the brush gets PaintPixelFunc(layer, mask alpha, brush alpha,
	/// brush colour, pattern colour).
	/// </summary>
	public class TallenorMakeupPaintKit
	{
		public delegate Color32 PaintPixelDelegate(Color32 layer, byte maskAlpha, byte brushAlpha, Color32 brushMixColor, Color32 patternColor);

		/// <summary>
		/// Size of a new canvas layer; a one-tap 512 x 512 stamp at the centre covers all of it.
		/// </summary>
		const int CanvasSize = 512;

		public TallenorMakeupBrush CurrentBrush{ get{ return m_Brush; } set{ m_Brush = value; m_InStroke = false; } }

		TallenorMakeupBrush m_Brush;

		public TallenorMakeupPattern CurrentPattern{ get; set; }

		public TallenorMakeupMask CurrentPaintMask{ get; set; }

		public PaintPixelDelegate PaintPixelFunc{ get; set; }

		Material m_Target;

		ITallenorMakeupData m_MakeupData;

		Dictionary<int, Texture2D> m_Layers = new Dictionary<int, Texture2D> ();

		Texture2D m_CurrentLayer;

		Color32[] m_Canvas;

		bool m_InStroke;

		Vector2 m_LastPoint;

		public TallenorMakeupPaintKit(Material pTarget, ITallenorMakeupData pMakeupData = null){
			m_Target = pTarget;
			m_MakeupData = pMakeupData;
		}

		/// <summary>
		/// Makes the layer the one painted on, taking the texture the target already has for it or
		/// a new clear canvas, and shows it on the target.
		/// </summary>
		public void SetCurrentCanvasLayer(int pLayer){
			PaintEnd ();
			Texture2D _layer;
			if (!m_Layers.TryGetValue (pLayer, out _layer)) {
				_layer = m_Target.GetTexture (GetLayerProperty (pLayer)) as Texture2D;
				if (_layer == null) {
					_layer = new Texture2D (CanvasSize, CanvasSize, TextureFormat.RGBA32, false);
				}
				m_Layers.Add (pLayer, _layer);
			}
			m_CurrentLayer = _layer;
			m_Canvas = _layer.GetPixels32 ();
			m_Target.SetTexture (GetLayerProperty (pLayer), _layer);
		}

		string GetLayerProperty(int pLayer){
			string _property = m_MakeupData != null ? m_MakeupData.GetMaterialProperty ((TallenorMakeupPaintLayer)pLayer) : string.Empty;
			return string.IsNullOrEmpty (_property) ? "_LayerTex" + pLayer : _property;
		}

		/// <summary>
		/// Stamps the brush at the texture coordinate; within a stroke the way from the previous
		/// stamp is filled with stamps no farther apart than the brush's PointMaxSpacing.
		/// </summary>
		public void Paint(Vector2 pUV){
			Vector2 _point = new Vector2 (pUV.x * m_CurrentLayer.width, pUV.y * m_CurrentLayer.height);
			if (m_InStroke) {
				float _dx = _point.x - m_LastPoint.x;
				float _dy = _point.y - m_LastPoint.y;
				int _steps = Mathf.Max (1, Mathf.CeilToInt (Mathf.Max (Mathf.Abs (_dx) / Mathf.Max (CurrentBrush.PointMaxSpacing.x, 1f), Mathf.Abs (_dy) / Mathf.Max (CurrentBrush.PointMaxSpacing.y, 1f))));
				for (int i = 1; i <= _steps; i++) {
					Stamp (m_LastPoint.x + _dx * i / _steps, m_LastPoint.y + _dy * i / _steps);
				}
			} else {
				Stamp (_point.x, _point.y);
			}
			m_InStroke = true;
			m_LastPoint = _point;
			m_CurrentLayer.SetPixels32 (m_Canvas);
			m_CurrentLayer.Apply ();
		}

		void Stamp(float pX, float pY){
			int _w = m_CurrentLayer.width, _h = m_CurrentLayer.height;
			Vector2 _size = CurrentBrush.Size;
			int _xMin = Mathf.Max (0, Mathf.FloorToInt (pX - _size.x / 2)), _xMax = Mathf.Min (_w, Mathf.CeilToInt (pX + _size.x / 2));
			int _yMin = Mathf.Max (0, Mathf.FloorToInt (pY - _size.y / 2)), _yMax = Mathf.Min (_h, Mathf.CeilToInt (pY + _size.y / 2));
			Color32 _mix = CurrentBrush.MixColor;
			for (int y = _yMin; y < _yMax; y++) {
				for (int x = _xMin; x < _xMax; x++) {
					float _u = (x + 0.5f) / _w, _v = (y + 0.5f) / _h;
					byte _brushAlpha = CurrentBrush.GetAlpha ((x + 0.5f - pX) / _size.x + 0.5f, (y + 0.5f - pY) / _size.y + 0.5f);
					byte _maskAlpha = CurrentPaintMask != null ? CurrentPaintMask.GetAlpha (_u, _v) : (byte)255;
					Color32 _pattern = CurrentPattern != null ? CurrentPattern.GetColor (_u, _v) : _mix;
					int i = y * _w + x;
					m_Canvas [i] = PaintPixelFunc != null ? PaintPixelFunc (m_Canvas [i], _maskAlpha, _brushAlpha, _mix, _pattern) : BlendOver (m_Canvas [i], _maskAlpha, _brushAlpha, _pattern);
				}
			}
		}

		/// <summary>
		/// Without a PaintPixelFunc the pattern (or the brush colour) is laid over the layer by the
		/// brush and mask alpha.
		/// </summary>
		static Color32 BlendOver(Color32 pLayer, byte pMaskAlpha, byte pBrushAlpha, Color32 pColor){
			float _t = pBrushAlpha / 255f * pMaskAlpha / 255f * pColor.a / 255f;
			Color _result = Color.Lerp (pLayer, pColor, _t);
			_result.a = Mathf.Max (pLayer.a / 255f, _t);
			return _result;
		}

		/// <summary>
		/// Ends the stroke: the next Paint starts a new one.
		/// </summary>
		public void PaintEnd(){
			m_InStroke = false;
		}

		/// <summary>
		/// Writes every canvas layer to its texture and sets them on the target material.
		/// </summary>
		public void ApplyToTarget(){
			if (m_CurrentLayer != null) {
				m_CurrentLayer.SetPixels32 (m_Canvas);
			}
			foreach (KeyValuePair<int, Texture2D> _layer in m_Layers) {
				_layer.Value.Apply ();
				m_Target.SetTexture (GetLayerProperty (_layer.Key), _layer.Value);
			}
		}
	}
}
