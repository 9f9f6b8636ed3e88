namespace SA.GoogleDoc
{
	/// <summary>
	/// define the type of element that has been chosen in the sheet. 
	/// </summary>
    public enum DataType
    {
        /// <summary>
        /// The values are set explicitly, so changing them changes what any stored numbers mean.
        /// </summary>
        Value = 0,
        Array = 1,
        Range = 2,
        HashMap = 3
    }
}
