/*
 * Parameterless signal FinishStarManeger dispatches after its reward animation ends.
 */
using strange.extensions.signal.impl;

public class ProcessBarFinishedSignal : Signal
{
	public ProcessBarFinishedSignal()
	{
	}
}
