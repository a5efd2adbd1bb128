/*
 * A tracker for one star goal (Zen, Quick or Smart) that compares Value with Goal and drives its
 * star frame, icons and value text. UpdateText formats the number as a count or as the distance to
 * the goal, and shows Quick values as minutes and seconds. SetPreScramble resets the visuals and
 * shrinks both containers to nearly zero. AnimatePrescramble then bounces them back to full size.
 * OnGUI draws buttons that push the WidgetController through each of its states.
 */
using UnityEngine;

public class Tracker : MonoBehaviour {
    
    public Torvavan.Animators.ScaleAnimator WidgetContainerScale;
    public Torvavan.Animators.PositionAnimator WidgetContainerPos;
    public Torvavan.Animators.ScaleAnimator StarContainer;
    public HexpandableWidget Widget;
	public SpriteRenderer Icon ;
	public SpriteRenderer EyeIcon;
	public SpriteRenderer StarBreakIcon;
	public TextMesh ValueMesh;

    /// <summary>
    /// CountDown shows Value - Goal instead of Value; Hidden and Count both take the non-CountDown
    /// branches in UpdateText.
    /// </summary>
    public TrackerMode Mode = TrackerMode.CountDown;
    public TextController ValueController;
    public IconController IconController;
    public HexpandableController HexpandableController;
    public WidgetController WidgetController;
    public int Value;
    public int Goal;
    public TrackerType Type;
    /// <summary>
    /// Holds Value - Goal from the latest UpdateText call. It stays -1 until the first call.
    /// </summary>
    private int _diff = -1;
    private int _absDiff;
    public TrackerState State;

    private int _min = 0;
    private int _sec = 0;
    private int _lastTextLength = 0;
    public bool OldStar = false;
    public bool GotStar = false;

    public enum TrackerState
    {
        PreScramble,
        InPlay,
        Pause,
        Win
    }
   
    /// <summary>
    /// This nested enum picks the goal kind and is separate from TrackerController's own
    /// TrackerType (Number, Time, Percentage).
    /// </summary>
    public enum TrackerType
    {
        Zen,
        Quick,
        Smart
    }
    public enum TrackerMode
    {
        Count,
        CountDown,
        Hidden
    }


    public SpriteRenderer StarFrame;
    public Star Star;

    // Pre State
    public Vector3 StarFramePreScrambleScale = new Vector3 (1, 1,1);
    /// <summary>
    /// The Win scale and position values are declared here but only the PreScramble values are
    /// applied in this class.
    /// </summary>
    public Vector3 StarFrameWinScale = new Vector3 (1.3f, 1.3f , 1);

    public Vector3 StarFramePreScramblePos = new Vector3 (105, 64, 6);
    public Vector3 StarFrameWinPos = new Vector3 (105, 100, 6);

    public Vector3 StarGotStarPos = new Vector3(0,0,-1);
    public Color StarGotStarColor = new Color(1.0f,1.0f,1.0f);

    public Vector3 StarNoStarPos= new Vector3(0,0,1);
    public Color StarOldStarColor = new Color(1.0f,1.0f,1.0f,0.4f);

    public Vector3 IconNormalSize = new Vector3(0.36f, 0.36f, 1 );

    public Vector3 WidgetPreAnimationPos = new Vector3(105, 0,0 );

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
	/// <summary>
	/// Draws five stacked debug buttons that call the matching WidgetController setters directly,
	/// bypassing the tracker's own state.
	/// </summary>
	public void OnGUI()
	{
		Rect rect;
		rect = new Rect(10, 10, 160, 24);
		if(GUI.Button(rect, "PreScramble")) {
			this.WidgetController.SetPreScramble();
		}
		rect = new Rect(10, 40, 160, 24);
		if(GUI.Button(rect, "InPlay")) {
			this.WidgetController.SetInPlay();
		}
		rect = new Rect(10, 70, 160, 24);
		if(GUI.Button(rect, "Pause")) {
			this.WidgetController.SetPause();
		}
		rect = new Rect(10, 100, 160, 24);
		if(GUI.Button(rect, "StarBreak")) {
			this.WidgetController.SetStarBreak();
		}
		rect = new Rect(10, 130, 160, 24);
		if(GUI.Button(rect, "Win")) {
            this.WidgetController.SetWin();
		}
	}   
    /// <summary>
    /// Zen trackers return at once and keep whatever text they already have.
    /// </summary>
    public void UpdateText()
    {
        if (this.Type == TrackerType.Zen)
            return;

        _diff = this.Value - this.Goal;

        if (this.Type == TrackerType.Quick)
        {
            if (this.Mode != TrackerMode.CountDown)
            {
                // Example: Value 125 gives 2 minutes and 5 seconds, shown as "2:05".
                _min = this.Value / 60;
                _sec = this.Value % 60;
                this.ValueMesh.text = string.Format("{0}:{1:00}", _min, _sec);
            }
            else
            {
                
                // Example: Value 60 and Goal 90 give _diff -30. The absolute value is split so the
                // text reads "-0:30" rather than mixing negative minutes and seconds.
                if (_diff < 0)
                {
                    _absDiff = System.Math.Abs(_diff);

                    _min = _absDiff / 60;
                    _sec = _absDiff % 60;


                    ValueMesh.text = string.Format("-{0}:{1:00}", _min, _sec);
                }
                else
                {
                    // Example: _diff 90 gives "1:30".
                    this._min = _diff / 60;
                    this._sec = _diff % 60;
                    this.ValueMesh.text = string.Format("{0}:{1:00}", _min, _sec);
                }

            }
        }
        else
        {
            if (this.Mode != TrackerMode.CountDown)
            {
                ValueMesh.text = string.Format("{0}", this.Value);
            }
            else
            {
                // Smart in CountDown shows the signed difference, e.g. Value 18 and Goal 20 give
                // "-2".
                ValueMesh.text = string.Format("{0}", _diff);
            }
        }


    }
    /// <summary>
    /// Puts the tracker in its pre-scramble look. The star frame shows full if OldStar is set and
    /// empty otherwise, the star itself is hidden and the default icon is shown.
    /// </summary>
    public void SetPreScramble()
    {
        this.StarFrame.transform.localScale = StarFramePreScrambleScale;
        this.StarFrame.transform.localPosition = StarFramePreScramblePos;
        this.StarFrame.color = ResourceManager.LightBlue;
        
        if (this.OldStar)
            this.StarFrame.sprite = Torvavan.Seldelio.Get.Res().StarFull;
        else
            this.StarFrame.sprite = Torvavan.Seldelio.Get.Res().StarEmpty;

        this.Star.GetComponent<Renderer>().enabled = false;
        this.Icon.enabled = true; // Default
        this.Icon.color = ResourceManager.LighterBlue;
        this.Icon.transform.localScale = IconNormalSize;
        this.EyeIcon.enabled = false;
        this.StarBreakIcon.enabled = false;

        // The text is refreshed while its renderer is hidden, so it is already correct when the
        // containers grow in.
        UpdateText();
        this.ValueMesh.GetComponent<Renderer>().enabled = false;


        // Near-zero scales hide the containers so AnimatePrescramble can bounce them up to
        // Vector3.one.
        WidgetContainerScale.transform.localScale = new Vector3(0.0001f, 0.0001f, 1);
        WidgetContainerPos.transform.localPosition = WidgetPreAnimationPos;
        StarContainer.transform.localScale = new Vector3(0.0001f, 0.0001f, 1);

        

    }
    /// <summary>
    /// The star container bounces over 0.8, then the widget's scale and position bounce over 0.6
    /// with 0.4 as their trailing argument, and the widget slides from WidgetPreAnimationPos back
    /// to its local origin.
    /// </summary>
    public void AnimatePrescramble()
    {
        StarContainer.Play(0.8f, Vector3.one, new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Bounce));
        WidgetContainerScale.Play(0.6f,  Vector3.one, new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Bounce), 0.4f);
        WidgetContainerPos.PlayLocal(0.6f, Vector3.zero, new Torvavan.Animators.Easing(Torvavan.Animators.Easings.Bounce), 0.4f);
    }
}
