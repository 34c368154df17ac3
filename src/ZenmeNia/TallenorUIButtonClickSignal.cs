using strange.extensions.signal.impl;

namespace ZenmeNia
{
	/// <summary>
	/// Sent by every TallenorUINormalButton when clicked; listeners tell buttons apart by sender or key.
	/// </summary>
	public class TallenorUIButtonClickSignal : Signal<TallenorUINormalButton>
	{
	}
}
