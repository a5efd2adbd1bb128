/*
 * Gives the three button visual states by setting the _Color of this object's material to the
 * Button's ClickColor, OverColor or NormalColor, while the click handlers stay abstract.
 */
using UnityEngine;

public abstract class MenuClickBehaviour : ClickBehaviour
{
	public override void StateDown()
	{
		this.GetComponent<Renderer>().material.SetColor("_Color", Button.ClickColor);
	}
	
	public override void StateHover()
	{
		this.GetComponent<Renderer>().material.SetColor("_Color", Button.OverColor);
	}
	
	public override void StateNormal()
	{
		this.GetComponent<Renderer>().material.SetColor("_Color", Button.NormalColor);
	}
}
