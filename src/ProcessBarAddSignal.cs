/*
 * Signal type whose listeners receive one int value.
 */
using strange.extensions.signal.impl;

public class ProcessBarAddSignal : Signal<int>
{
	public ProcessBarAddSignal()
	{
	}
}
