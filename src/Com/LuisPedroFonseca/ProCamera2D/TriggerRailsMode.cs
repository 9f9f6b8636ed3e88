/*
 * Two-state switch with no explicit values, so Disable is 0 and Enable is 1.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum TriggerRailsMode
	{
		Disable,
		Enable
	}
}
