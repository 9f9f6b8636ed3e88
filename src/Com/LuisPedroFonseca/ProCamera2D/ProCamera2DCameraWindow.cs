/*
 * FollowMode picks one or both axes to follow, and MovementAxis names a pair of the three axes.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum FollowMode
	{
		BothAxis,
		HorizontalAxis,
		VerticalAxis
	}

	public enum MovementAxis
	{
		XY,
		XZ,
		YZ
	}
}
