/*
 * A test button for the level tile and the tracker widget. A left click toggles the scene object
 * tracker_widget between contracted and expanded; a middle or right click forces btn_level_new
 * into its locked or active look.
 */
using Torvavan;
using UnityEngine;

public class ClickMock : MenuClickBehaviour {
	/// <summary>
	/// Starts true, so the first left click contracts the widget.
	/// </summary>
	bool isExpanded = true;
	
	public override void OnLeftClick() {
		Common.P("OnLeftClick->{0}" , this);
		
		if (isExpanded)
			GameObject.Find("tracker_widget").GetComponent<TrackerWidget>().Contract();
		else
			GameObject.Find("tracker_widget").GetComponent<TrackerWidget>().Expand();
		
		isExpanded = !isExpanded;
	}
	
	
	
	public override void OnMiddleClick() {
		Common.P("OnMiddleClick->{0}" , this);
		GameObject.Find("btn_level_new").GetComponent<ClickLevel>().MakeLocked();
	}
	
	public override void OnRightClick() {
		Common.P("OnRightClick->{0}" , this);
		GameObject.Find("btn_level_new").GetComponent<ClickLevel>().MakeActive();
	}
}
