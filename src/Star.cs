/*
 * Gives cached access to the star's ScaleAnimator, SpriteColorAnimator and AudioSource; each
 * GetComponent lookup runs on first access and is stored in its backing field.
 */
using UnityEngine;
using Torvavan.Animators;

public class Star : MonoBehaviour
{
	private ScaleAnimator	_scaleAnimator;
	public ScaleAnimator	ScaleAnimator
	{
		get { return _scaleAnimator ?? (_scaleAnimator = GetComponent<ScaleAnimator>()); }
	}
	
	private SpriteColorAnimator	_colorAnimator;
	public SpriteColorAnimator	ColorAnimator
	{
		get { return _colorAnimator ?? (_colorAnimator = GetComponent<SpriteColorAnimator>()); }
	}
	
	private AudioSource	_audioSource;
	public AudioSource	AudioSource
	{
		get { return _audioSource ?? (_audioSource = GetComponent<AudioSource>()); }
	}
}
