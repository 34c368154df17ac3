using UnityEngine;

/// <summary>
/// A nozzle of the spa's tool tray; the tray only declares it.
/// </summary>
public class GameSpaNozzleItemView : MonoBehaviour
{
}
