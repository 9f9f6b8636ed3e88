/*
 * Serializable value type that bundles the named settings of one shake, so Unity can serialize its
 * public fields; because it is a struct, each assignment copies it.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	[System.Serializable]
	public struct ShakePreset
	{
		public string Name;
		public Vector3 Strength;
		public float Duration;
		public int Vibrato;
		public float Randomness;
		public float Smoothness;
		public float InitialAngle;
		public Vector3 Rotation;
        public bool IgnoreTimeScale;
	}
}
