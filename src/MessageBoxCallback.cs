/// <summary>
/// Called by UIMessageBoxPage with the button pressed. The callback closes the page itself (every
/// caller does so with PageManager.ClosePopupByKey).
/// </summary>
public delegate void MessageBoxCallback(MessageBoxResult result);
