/*
 * Declares a delegate that takes an ID, a double progress value and a callback that receives a
 * bool.
 */
using UnityEngine;
using System;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
