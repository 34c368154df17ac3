/*
 * Lockable state model typed to NailStateData, adding no behavior of its own.
 */
using ZenmeNia;

public class NailStateModel : TallenorLockableStateModel<NailStateData>
{
	public NailStateModel()
	{
	}
}
