/*
 * Pause button that pauses the game manager on a left click if it is not already paused. Its state
 * methods are empty, so it never changes color.
 */
using Torvavan.Seldelio;

public class ClickPause : MenuClickBehaviour {
	public override void OnLeftClick() {
		if (!Get.GM().IsPaused)
			Get.GM().Pause();
	}
	
	public override void OnMiddleClick() {
	}
	
	public override void OnRightClick() {
	}
	
	public override void StateDown() {
	}
	
	public override void StateHover() {
	}
	
	public override void StateNormal() {
	}
}
