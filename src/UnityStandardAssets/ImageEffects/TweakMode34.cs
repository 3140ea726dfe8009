/*
 * Two tweak modes for image effect settings: Basic and Complex.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum TweakMode34
	{
		Basic,
		Complex
	}
}
