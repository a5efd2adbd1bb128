/*
 * Models a single editor cell whose piece type drives its colour. Setting Type recolours the
 * renderer from ResourceManager.PieceColors by the type's number, and clicks change the type and
 * then ask the parent LevelEditorBoard to redraw.
 */
using UnityEngine;

using Torvavan.Seldelio;
using Torvavan.Hex;

public class LevelEditorSquare : GridObject {

	private PieceType _type = PieceType._None;
	public bool IsAxis = true; // Light up axis or not

	public PieceType Type {
		get {
			return _type;
		}
		
		set {
			_type = value;
			gameObject.GetComponent<Renderer>().material.color = ResourceManager.PieceColors[(int)Type];
		}
	}
	
	// Return parent as SquarePlane instead of GridObject
	public SquarePlane PieceParent {
		get { return (SquarePlane)Parent; }
	}

	void Start () {
	}
	
	void Update () {
	}

	public void RotateRoundMe(bool counterClockwise = false, float speed = 0.2f) {
	}

	public void OnLeftClick() {
		
		// Only empty or axis squares respond, so colour spread by RedrawBoard ignores left clicks;
		// each click steps _None, RedAxis, YellowAxis, BlueAxis and back to _None.
		if ((int)Type == 0 || ((int)Type & (int)PieceType._Axis) > 0) { // Type is none or axis
			
			switch(Type) {
			case PieceType._None:
				Type = PieceType.RedAxis;
				break;
				
			case PieceType.RedAxis:
				Type = PieceType.YellowAxis;
				break;
				
			case PieceType.YellowAxis:
				Type = PieceType.BlueAxis;
				break;
				
			default:
				Type = PieceType._None;
				break;
			}
			
			LevelEditorBoard levelEditorBoard = (LevelEditorBoard)Parent;
			levelEditorBoard.RedrawBoard();
		}
	}

	public void OnMiddleClick() {
	}
	
	public void OnRightClick() {
		// Clears any square; the redraw paints it again if an axis still borders it.
		Type = PieceType._None;
		LevelEditorBoard levelEditorBoard = (LevelEditorBoard)Parent;
		levelEditorBoard.RedrawBoard();
	}

	// Called on mouse over
	public void OnMouseOver () {
		
		if(Input.GetMouseButtonUp(1)) {
			OnRightClick();
		}
		
		if(Input.GetMouseButtonUp(2)) {
			OnMiddleClick();
		}
	}

	// Called on Mouse Up
	public void OnMouseUp () {
		OnLeftClick();
	}

}
