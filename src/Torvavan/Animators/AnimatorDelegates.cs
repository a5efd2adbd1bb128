namespace Torvavan.Animators {

	/// <summary>
	/// This has the same name as the Torvavan delegate; the widget code uses the Animators one
	/// explicitly.
	/// </summary>
	public delegate void DoneCallback();

}
