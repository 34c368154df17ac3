using strange.extensions.signal.impl;

/// <summary>
/// The spa category now worked on; the tool tray loads that category's tool.
/// </summary>
public class SpaCategorySignal : Signal<SpaCategory>
{
}
