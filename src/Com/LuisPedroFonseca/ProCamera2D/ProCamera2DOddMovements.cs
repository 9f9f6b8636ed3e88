using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
	/// <summary>
	/// Classes that implement IPositionDeltaChanger receive the PreMove delta and return a new delta.
	/// </summary>
	public interface IPositionDeltaChanger
	{
		/// <summary>
		/// The order value is settable, so the position in the adjustment chain can change after
		/// creation.
		/// </summary>
		int PDCOrder { get; set; }
		/// <summary>
		/// The returned vector replaces the delta, so returning originalDelta unchanged makes the
		/// changer have no effect.
		/// </summary>
		Vector3 AdjustDelta(float deltaTime, Vector3 originalDelta);
	}

	/// <summary>
	/// Classes that implement IPositionOverrider receive the PositionOverridePosition and return a new position.
	/// </summary>
	public interface IPositionOverrider
	{
		int POOrder { get; set; }
		/// <summary>
		/// The result replaces the position, so returning originalPosition unchanged leaves it as
		/// it was.
		/// </summary>
		Vector3 OverridePosition(float deltaTime, Vector3 originalPosition);
	}

	/// <summary>
	/// Classes that implement ISizeDeltaChanger receive the PreMove size and return a new size.
	/// </summary>
	public interface ISizeDeltaChanger
	{
		int SDCOrder { get; set; }
		/// <summary>
		/// The result replaces the size delta, so returning originalDelta unchanged has no effect.
		/// </summary>
		float AdjustSize(float deltaTime, float originalDelta);
	}

	/// <summary>
	/// Classes that implement ISizeOverrider receive the Size and return a new size.
	/// </summary>
	public interface ISizeOverrider
	{
		int SOOrder { get; set; }
		/// <summary>
		/// Return originalSize to leave the size unchanged.
		/// </summary>
		float OverrideSize(float deltaTime, float originalSize);
	}
}
