/// <summary>
/// Called by GemController when a cat's move or the colour bomb's root animation ends.
/// </summary>
public delegate void CallBackGemControllerMethod();
