namespace Com.LuisPedroFonseca.ProCamera2D
{
	/// <summary>
	/// Classes that implement IPreMover have a chance to move the camera and/or adjust size before the main update.
	/// </summary>
	public interface IPreMover
	{
		int PrMOrder { get; set; }
		void PreMove(float deltaTime);
	}

	/// <summary>
	/// PostMove is the counterpart to PreMove, with its own order property, PMOrder.
	/// </summary>
	public interface IPostMover
	{
		int PMOrder { get; set; }
		void PostMove(float deltaTime);
	}
}
