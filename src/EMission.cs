/*
 * Enumerates two mission kinds: breakable and craneBridge.
 */
using ProBuilder2.Common;


	
	public enum EMission
	{
    breakable,
    craneBridge,
}
