/*
 * Seven haptic feedback kinds, numbered 0 through 6 in declared order.
 */
namespace MoreMountains.NiceVibrations
{
	public enum HapticTypes
	{
		Selection, 
		Success, 
		Warning, 
		Failure, 
		LightImpact, 
		MediumImpact, 
		HeavyImpact
	}
}
