/*
 * Animated cursor that repeatedly acts out a drag: it fades in near the orange piece, presses
 * down, sweeps along an arc around the anchor centre, releases, fades out and starts over four
 * seconds later. Position must run before Display, since both the start offset and the arc use
 * CenterPosition. Steps chain through Delayer calls and animator callbacks; IsActive, cleared by
 * Hide, stops the loop at Step4 and Step7, while Hide also cancels pending delayed calls and
 * resets the sprites to invisible and released. On desktop, Start scales the cursor so its outline
 * covers a fixed pixel size picked from the screen height.
 */
using UnityEngine;
using Torvavan.Seldelio;
using Torvavan.Animators;
using Torvavan.Seldelio.Tutorials.Elements;
using Torvavan;
using Torvavan.Hex;

public class TutorialCursor : TutorialElement {

	private     Delayer  _delayer = null;
	/// <summary>
	/// Looks up the Delayer component on first access and caches it for later steps.
	/// </summary>
	public      Delayer                     Delayer
	{
		get
		{
			return _delayer ?? (_delayer = GetComponent<Delayer>());
		}
	}
	
	public      SpriteColorAnimator     SpriteOutlineAnimator;
	public      SpriteColorAnimator     SpriteInnerAnimator;
	public      SpriteColorAnimator     SpriteShadowAnimator;

	public      SpriteRenderer          SpriteOutlineRenderer;
	public      SpriteRenderer          SpriteInnerRenderer;
	public      SpriteRenderer          SpriteShadowRenderer;

	public      Sprite                  SpriteOutlineNormal;
	public      Sprite                  SpriteOutlineDown;
	public      Sprite                  SpriteInnerNormal;
	public      Sprite                  SpriteInnerDown;
	public      Sprite                  SpriteShadowNormal;
	public      Sprite                  SpriteShadowDown;

	/// <summary>
	/// Position of the orange piece found by Step1's grid scan; Step3 measures the arc angle from
	/// it.
	/// </summary>
	public      Vector3                 StartPos;
    public      Vector3                 StartPosition = Vector3.zero;
    public      Vector3                 CenterPosition = Vector3.zero;
	
	/// <summary>
	/// Checked by Step4 and Step7 to decide whether the animation loop continues.
	/// </summary>
	public bool IsActive = true;

    /// <summary>
    /// Target on-screen sizes in pixels, chosen by screen height in SetCursorSize.
    /// </summary>
    public Vector2 CursorAutoSizeLarge = new Vector2(89.25f, 96f); 
    public Vector2 CursorAutoSizeMedium = new Vector2(59.5f, 64f); 
    public Vector2 CursorAutoSizeSmall = new Vector2(29.75f, 32f);

    void Start()
    {
        SetCursorSize();
    }

    public void SetCursorSize()
    {
        if (PlatformManager.IsDesktop)
        {
            var targetSize = CursorAutoSizeLarge;

            // A height below 480 picks Small and below 720 picks Medium, so a 600-pixel screen
            // gets 59.5 by 64.
            if (Screen.height < 480)
            {
                targetSize = CursorAutoSizeSmall;
            }
            else if (Screen.height < 720)
            {
                targetSize = CursorAutoSizeMedium;
            }

            // Projects the outline sprite's size at depth 1 and subtracts the projected origin,
            // giving its extent in screen pixels.
            var screenSize = Camera.main.WorldToScreenPoint(new Vector3(SpriteOutlineRenderer.sprite.bounds.size.x, SpriteOutlineRenderer.sprite.bounds.size.y, 1)) - Camera.main.WorldToScreenPoint(new Vector3(0, 0, 1));
            // If the sprite spans 119 by 128 pixels, the Large target gives a scale of 0.75 on
            // both axes.
            var finalScale = new Vector3(targetSize.x / screenSize.x, targetSize.y / screenSize.y, 1);

            transform.localScale = finalScale;
        }
    }

	public void Step1()
	{
		var gridObjs = Get.GM().CurrentPiecePlane.ObjectList;
		var rows = gridObjs.GetLength(0);
		var cols = gridObjs.GetLength(1);
		// The whole grid is scanned, so with several orange pieces the last in row-major order
		// wins; with none, StartPos keeps its previous value.
		for(int i = 0; i < rows; i++)
		{
			for(int j = 0; j < cols; j++)
			{
				var piece = (Piece) gridObjs[i,j];
				
				if(piece != null && piece.Type == PieceType.Orange)
				{
					StartPos = piece.transform.position;
				}
			}
		}

		// The cursor starts pushed outward from the centre: StartPos (2, 1) with centre (0, 0)
		// places it at (2.4, 1.25), keeping its own z.
		var difference = StartPos - CenterPosition;
		
		transform.position = new Vector3(StartPos.x + difference.x * 0.2f, StartPos.y + difference.y * 0.25f, transform.position.z);

		SpriteOutlineRenderer.enabled = true;
		SpriteInnerRenderer.enabled = true;
		SpriteShadowRenderer.enabled = true;

		// Fades all three layers in over 0.4 s, to alpha 1, 0.5 and 0.6.
		SpriteOutlineAnimator.Play(0.4f, new Color(192/255.0f, 242/255.0f, 19/255.0f, 1));
		SpriteInnerAnimator.Play(0.4f, new Color(78/255.0f, 98/255.0f, 14/255.0f, 0.5f));
		SpriteShadowAnimator.Play(0.4f, new Color(0, 0, 0, 0.6f));
		
		// Step2 presses the cursor 0.8 s later.
		Delayer.DelayedCall(0.8f, Step2);
	}

	public void Step2()
	{
		Down();
		
		Delayer.DelayedCall(0.8f, Step3);
	}

	public void Step3()
	{
        // The arc ends at board cell (1, 2); Vector2.Angle gives an unsigned angle between the two
        // directions from the centre.
        var finalPos = Get.GM().CurrentBoard.Get(1, 2).transform.position;
		var angle = Vector2.Angle(StartPos - CenterPosition, finalPos - CenterPosition);

		// The angle's sign is flipped when the centre lies above the start point.
		if(CenterPosition.y > StartPos.y)
		{
			angle = -angle;
		}
		// Rotates about CenterPosition by that angle over 1.8 s with smooth easing, then calls
		// Step4.
		GetComponent<ArcPositionAnimator>().Play(1.8f, CenterPosition, angle, new Easing(Easings.Smooth), Step4);
	}

	public void Step4()
    {
        // If Hide ran while the arc was playing, the chain ends here when the animator calls back.
        if (IsActive)
        {
			Delayer.DelayedCall(0.8f, Step5);
		}
	}

	public void Step5()
	{
		Up();
		
		Delayer.DelayedCall(0.8f, Step6);
	}

	/// <summary>
	/// Fades every layer to alpha 0 over 0.4 s; only the shadow fade calls Step7 when done.
	/// </summary>
	public void Step6()
	{
		
		SpriteOutlineAnimator.Play(0.4f, new Color(192/255.0f, 242/255.0f, 19/255.0f, 0));
		SpriteInnerAnimator.Play(0.4f, new Color(78/255.0f, 98/255.0f, 14/255.0f, 0));
		SpriteShadowAnimator.Play(0.4f, new Color(0, 0, 0, 0), Step7);
	}

	public void Step7()
	{
		// Renderers are turned off once transparent, and Step1 turns them back on.
		SpriteOutlineRenderer.enabled = false;
		SpriteInnerRenderer.enabled = false;
		SpriteShadowRenderer.enabled = false;
		
		if (IsActive)
		{
			// The loop restarts after a 4-second pause unless Hide has cleared IsActive.
			Delayer.DelayedCall(4f, Step1);
		}
	}

	public void Down()
	{
		SpriteOutlineRenderer.sprite = SpriteOutlineDown;
		SpriteInnerRenderer.sprite = SpriteInnerDown;
		SpriteShadowRenderer.sprite = SpriteShadowDown;
	}

	public void Up()
	{
		SpriteOutlineRenderer.sprite = SpriteOutlineNormal;
		SpriteInnerRenderer.sprite = SpriteInnerNormal;
		SpriteShadowRenderer.sprite = SpriteShadowNormal;
	}

    public override void Position(GameObject obj)
    {
        // Only the anchor's x and y are used; the cursor keeps its own depth.
        CenterPosition = new Vector3(obj.transform.position.x, obj.transform.position.y, transform.position.z);
    }

	public override void Display()
	{
		// IsActive must be set before Step1 so the later steps keep chaining.
		IsActive = true;
		Step1();
	}

	public override void Hide()
	{
		IsActive = false;
		// Drops pending delayed steps so no queued call can restart the loop.
		Delayer.Cancel(false);

		SpriteOutlineRenderer.enabled = false;
		SpriteInnerRenderer.enabled = false;
		SpriteShadowRenderer.enabled = false;

		// Alpha is zeroed directly so the next Step1 fades in from transparent.
		SpriteOutlineAnimator.Renderer.color = new Color(192/255.0f, 242/255.0f, 19/255.0f, 0);
		SpriteInnerAnimator.Renderer.color = new Color(78/255.0f, 98/255.0f, 14/255.0f, 0);
		SpriteShadowAnimator.Renderer.color = new Color(0, 0, 0, 0);
		// Restores the released sprites in case Hide interrupted a press.
		Up();
	}
}
