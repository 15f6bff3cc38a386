/*
 * Delegate for reporting progress on an item by id, with a callback that is told whether the
 * report succeeded.
 */
using System;

namespace GooglePlayGames
{
	internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
