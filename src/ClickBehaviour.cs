/*
 * Base for button behaviours: Start attaches this component to the Button on the same GameObject
 * and then calls UpdateState. Subclasses implement three click handlers and three visual-state
 * methods.
 */
using UnityEngine;

public abstract class ClickBehaviour : MonoBehaviour
{
	public Button Button;
	
	public void Start()
	{
		Button = this.gameObject.GetComponent<Button>();
		Button.ClickBehaviour = this;
		Button.UpdateState();
	}
	
	public abstract void OnLeftClick();
	public abstract void OnMiddleClick();
	public abstract void OnRightClick();
	
	public abstract void StateDown();
	public abstract void StateHover();
	public abstract void StateNormal();
}
