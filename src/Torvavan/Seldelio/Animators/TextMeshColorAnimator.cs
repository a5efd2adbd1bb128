using Torvavan.Animators;
using UnityEngine;
namespace Torvavan.Seldelio.Animators
{
	
	public class TextMeshColorAnimator : AbstractColorAnimator
	{
		private TextMesh _myMesh;
		
		/// <summary>
		/// Cached on first use, and looked up again when TargetGameObject changes.
		/// </summary>
		public TextMesh MyMesh {
			get {
				if (_myMesh == null || _myMesh.gameObject != TargetGameObject) {
					_myMesh = TargetGameObject.GetComponent<TextMesh>();
				}
				return _myMesh;
			}
		}
		
		public override void UpdateColor(Color color)
		{
			MyMesh.color = color;
		}
		
		public override Color GetCurrentColor()
		{
			return MyMesh.color;
		}
	}
}
