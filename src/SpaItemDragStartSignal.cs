using strange.extensions.signal.impl;

/// <summary>
/// A spa tool began to be dragged; the tray's guide finger hides.
/// </summary>
public class SpaItemDragStartSignal : Signal
{
}
