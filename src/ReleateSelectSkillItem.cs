using UnityEngine;

/// <summary>
/// One move slot of a route: its move group, where its marker sits on the route map, and whether
/// it is locked.
/// </summary>
public class ReleateSelectSkillItem{
	public bool isLock;
	public Game.DanceMoveGroup moveGroup=Game.DanceMoveGroup.Banister;
	public Vector3 localPos=Vector3.zero;
}
