/*
 * Serializable hair paint settings: a hue, an index, a replaceHue flag and two tuning vectors.
 */
using System;
using UnityEngine;

namespace Game
{
	[Serializable]
	public class HairPaintingData
	{
		public float hue;

		public int index;

		public bool replaceHue = true;

		public Vector3 saturationFix = new Vector3(0f, 1f, 0.1f);

		public Vector3 lightFix = new Vector3(2f, 0.5f, 3f);
	}
}
