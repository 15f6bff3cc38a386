/*
 * Chooses which Android app store a build targets: Google or Amazon.
 */
using ProBuilder2.Common;


public enum AndroidStore
	{
    Google,
    Amazon,
}
