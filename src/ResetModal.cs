/*
 * Runs the reset confirmation animation. Show pops the modal in from near-zero scale and, 1.2
 * seconds later, starts ChainBreak. ChainBreak breaks each ResetStarfall in turn at 0.2-second
 * steps through the Delayer and locks two level previews along the way. Hide shrinks the modal and
 * then destroys its GameObject.
 */
using UnityEngine;
using Torvavan;
using Torvavan.Animators;

public class ResetModal : MonoBehaviour {
	public ResetStarfall[] Stars;
	public Delayer Delayer;
    /// <summary>
    /// Index of the next star to break, shared by ChainBreak and each delayed _BreakNext call.
    /// </summary>
    public int NextStar;
	public ResetPreviewFader ResetLevel3;
	public ResetPreviewFader ResetLevel2;

	private ScaleAnimator _scaleAnimator;
	public ScaleAnimator ScaleAnimator
	{
		get
		{
			return _scaleAnimator ?? (_scaleAnimator = GetComponent<ScaleAnimator>());
		}
	}

	private AnchorContainer _anchorContainer;
	public AnchorContainer AnchorContainer
	{
		get
		{
			return _anchorContainer ?? (_anchorContainer = GetComponent<AnchorContainer>());
		}
	}

	public Fader BackgroundFader;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void Show()
	{
		BackgroundFader.Hide();

		var newPosition = transform.position;
		newPosition.z = 10;
		transform.localScale = new Vector3(0.00001f, 0.00001f, 1);
		transform.position = newPosition;
		ScaleAnimator.Play(0.6f, Vector3.one, new Easing(Easings.Bounce));
		BackgroundFader.Show(0.6f);
		Delayer.DelayedCall(1.2f, ChainBreak);
	}

	public void Hide()
	{
		BackgroundFader.Hide(0.2f);
		ScaleAnimator.Play(0.4f, new Vector3(0.00001f, 0.00001f, 1), new Easing(Easings.RunningStart), _Hide2);
	}

	public void _Hide2()
	{
		var newPosition = transform.position;
		newPosition.z = -20;
		transform.position = newPosition;
		Destroy(gameObject);
	}

    public void ChainBreak()
    {
        NextStar = 0;
        _BreakNext();
    }

    public void _BreakNext()
    {
        // Needs a non-empty Stars array. With 6 stars, the breaks fall 0, 0.2 … 1.0 seconds after
        // ChainBreak.
        Stars[NextStar].Break();
        NextStar++;
        if (NextStar < Stars.Length)
        {
            Delayer.DelayedCall(0.2f, _BreakNext);
        }
	    // Checked after the increment: the level-3 preview locks with the first star and the
	    // level-2 preview with the fourth, which requires at least four stars.
	    if (NextStar == 1)
	    {
		    ResetLevel3.FadeToLocked();
	    }
	    if (NextStar == 4)
	    {
		    ResetLevel2.FadeToLocked();
	    }
    }
}
