using strange.extensions.signal.impl;
using UnityEngine;

/// <summary>
/// Sent by an opened gift box with its transform and the coins it holds; the daily popup makes the coin group that flies to the counter.
/// </summary>
public class GenerCoinGroundSignal : Signal<Transform, int>
{
	public GenerCoinGroundSignal()
	{
	}
}
