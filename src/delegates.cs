/// <summary>
/// Two parameterless void delegate types, declared globally for UI-update callbacks.
/// </summary>
public delegate void UpdateUi();
public delegate void UpdateUiError();
