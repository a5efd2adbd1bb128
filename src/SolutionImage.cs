using UnityEngine;
using Torvavan.Seldelio;

public class SolutionImage : MonoBehaviour
{
	public float AnimationSpeed = 0.4f;
	
	private Vector3		_outPosition = Vector3.zero;
	/// <summary>
	/// Vector3.zero means unset, so a position genuinely at the origin is re-read from the
	/// transform.
	/// </summary>
	public Vector3		OutPosition
	{
		get 
		{
			if (_outPosition == Vector3.zero)
				_outPosition = this.transform.position;
			
			return _outPosition;
		}
		set
		{
			_outPosition = value;
		}
	}
	
	private Vector3		_inPosition = Vector3.zero;
	public Vector3		InPosition
	{
		get 
		{
			if (_inPosition == Vector3.zero)
			{
				_inPosition = OutPosition;
				
				// X is 440 past Get.AnchorManager()'s x, so 100 gives 540.
				_inPosition.x = Get.AnchorManager().transform.position.x + 440;
			}
			
			return _inPosition;
		}
		set
		{
			_inPosition = value;
		}
	}
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
