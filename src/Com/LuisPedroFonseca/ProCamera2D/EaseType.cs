/*
 * Four easing choices numbered in declared order, so EaseInOut is 0 and Linear is 3.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum EaseType
	{
		EaseInOut,
		EaseOut,
		EaseIn,
		Linear
	}
}
