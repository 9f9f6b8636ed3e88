/// <summary>
/// Callback taking the loaded text as a single string argument and returning nothing.
/// </summary>
public delegate void OnDocLoaded(string data);
