/// <summary>
/// A "done" or "button pressed" notification: panels, animations and the panel queue call it with no
/// arguments.
/// </summary>
public delegate void CallBackMethod();
