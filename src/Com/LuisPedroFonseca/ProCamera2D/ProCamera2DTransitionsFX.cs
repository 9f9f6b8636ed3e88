/*
 * Three enums list transition shader kinds, two orientations and four sides, each numbered from 0
 * in declared order.
 */
namespace Com.LuisPedroFonseca.ProCamera2D
{
	public enum TransitionsFXShaders {Fade, Circle, Shutters, Wipe, Blinds};
	public enum TransitionFXDirection {Horizontal, Vertical};
	public enum TransitionFXSide{Left, Right, Up, Down};
}
