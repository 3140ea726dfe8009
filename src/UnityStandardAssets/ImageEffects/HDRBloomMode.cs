/*
 * Whether bloom uses HDR: chosen automatically, always on, or off.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum HDRBloomMode
	{
		Auto,
		On,
		Off
	}
}
