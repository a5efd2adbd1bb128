/*
 * Parameterless completion callback; Torvavan.Animators declares one of the same shape.
 */
namespace Torvavan {

	public delegate void DoneCallback();

}
