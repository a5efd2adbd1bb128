using UnityEngine;

using Torvavan.Animators;

/// <summary>
/// Full-screen color overlay that fades in and out. While it is visible, its collider is enabled so
/// it blocks touches beneath it.
/// </summary>
public class Fader : MonoBehaviour {

    public bool IsHidden = true;
    public bool IsFading = false;
    public bool IsBlocking = false;
    public bool AutoBlock = true;
    public bool AutoCancel = true;
    public float DefaultSpeed = 1.0f;
    public Color MainColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);

    public MeshColorAnimator _colorAnimator;
    public MeshColorAnimator ColorAnimator {
        get {
            if (this._colorAnimator == null) {
                this._colorAnimator = GetComponent<MeshColorAnimator>();
            }
            return this._colorAnimator;
        }
    }

	public void Show(float? speed = null)
    {
        // A speed of zero or less means the change applies instantly with no animation. A null
        // speed falls back to DefaultSpeed.
        if (speed != null && speed <= 0) {
            this.InstantShow();
        } else {
            //If fading already, cancel and start anew
            if (this.IsFading) {
                // With AutoCancel off, a new request made mid-fade is ignored.
                if (this.AutoCancel) {
                    // Stops dead, so the new fade starts from the current color instead of
                    // snapping to an end state.
                    this.Cancel(true);
                } else {
                    return;
                }
            }
            this.IsFading = true;
            this.IsHidden = false;
            // As InstantShow, the fade-in goes to full opacity whatever alpha MainColor held.
            this.MainColor.a = 1.0f;
            //Set fade so it blocks further touches
            if (this.AutoBlock) {
                // Blocking starts before the fade-in, so touches are caught during the animation
                // as well.
                this.Block();
            }
            //Play animation, when done, call DoneFading()
            this.ColorAnimator.Play(speed ?? this.DefaultSpeed, this.MainColor, this.DoneFading);
            this.OnShow(speed ?? this.DefaultSpeed);
        }
	}

    public void Hide(float? speed = null)
    {
        if (speed != null && speed <= 0) {
            this.InstantHide();
        } else {
            //If fading already, cancel and start anew
            if (this.IsFading) {
                if (this.AutoCancel) {
                    this.Cancel(true);
                } else {
                    return;
                }
            }
            this.IsFading = true;
            this.IsHidden = true;
            Color newColor = this.MainColor;
            // The fade-out keeps the RGB values and only drops alpha to 0. MainColor itself keeps
            // its alpha.
            newColor.a = 0.0f;
            this.ColorAnimator.Play(speed ?? this.DefaultSpeed, newColor, this.DoneFading);
            this.OnHide(speed ?? this.DefaultSpeed);
        }
    }

    /// <summary>
    /// Sets the alpha to the specified value over the time speed.
    /// </summary>
    /// <param name="alpha">Alpha value from 0 to 1.</param>
    /// <param name="speed">Amount of time to take to pulse.</param>
    public void Set(float alpha, float? speed = null)
    {
        if (speed != null && speed <= 0) {
            this.InstantSet(alpha);
        } else {
            // Values at or beyond 0 or 1 go through Hide or Show so that IsHidden and blocking
            // stay consistent.
            if (alpha >= 1.0f) {
                this.Show(speed);
            } else if (alpha <= 0.0f) {
                this.Hide(speed);
            } else {
                //If fading already, cancel and start anew
                if (this.IsFading) {
                    if (this.AutoCancel) {
                        this.Cancel(true);
                    } else {
                        return;
                    }
                }
                this.IsFading = true;
                this.IsHidden = false;
                // A partial alpha counts as shown, so the overlay keeps blocking touches once the
                // fade ends.
                this.MainColor.a = alpha;
                //Play animation, when done, call DoneFading()
                this.ColorAnimator.Play(speed ?? this.DefaultSpeed, this.MainColor, this.DoneFading);
                this.OnSet(alpha, speed ?? this.DefaultSpeed);
            }
        }
    }

	public void InstantSet(float alpha)
    {
        if (alpha >= 1.0f) {
            this.InstantShow();
        } else if (alpha <= 0.0f) {
            this.InstantHide();
        } else {
            if (this.IsFading)
            {
                this.Stop();
            }
            this.MainColor.a = alpha;
            this.GetComponent<Renderer>().material.color = this.MainColor;
            this.IsHidden = false;
            this.OnInstantSet(alpha);
            // Instant changes still go through DoneFading so that the blocking state is updated.
            this.DoneFading();
        }
	}

	public void InstantShow()
    {
        if (this.IsFading) {
            this.Stop();
        }
        // Showing overwrites MainColor's alpha with 1, so any partial alpha set earlier is lost.
        this.MainColor.a = 1.0f;
        this.GetComponent<Renderer>().material.color = this.MainColor;
        this.IsHidden = false;
        this.OnInstantShow();
        this.DoneFading();
	}

    public void InstantHide()
    {
        if (this.IsFading) {
            this.Stop();
        }
        this.MainColor.a = 0.0f;
        this.GetComponent<Renderer>().material.color = this.MainColor;
        this.IsHidden = true;
        this.OnInstantHide();
        this.DoneFading();
    }

    /// <summary>
    /// Cancels the current pulse. Default behavior is to set the color to the applicable show or hide state
    /// </summary>
    /// <param name="stopDead">If set to <c>true</c>, cancel and leave the color where it is. Also calls Stop().</param>
    public void Cancel(bool stopDead = false)
    {
        if (stopDead) {
            this.Stop();
        } else if (this.IsHidden) {
            this.InstantHide();
        } else {
            this.InstantShow();
        }
        OnCancel(stopDead);
    }

    public void Stop()
    {
        this.ColorAnimator.Stop();
        this.IsFading = false;
        this.OnStop();
    }

    public void Block()
    {
        this.IsBlocking = true;
        this.GetComponent<Collider>().enabled = this.IsBlocking;
        this.OnBlock();
    }

    public void Unblock()
    {
        this.IsBlocking = false;
        this.GetComponent<Collider>().enabled = this.IsBlocking;
        this.OnUnblock();
    }

    /// <summary>
    /// Runs when the animation completes. With AutoBlock on, the collider follows visibility: a
    /// hidden overlay unblocks and a shown one blocks.
    /// </summary>
    public void DoneFading()
    {
        this.IsFading = false;
        if (this.AutoBlock) {
            if (this.IsHidden) {
                this.Unblock();
            } else {
                this.Block();
            }
        }
        this.OnDoneFading();
    }

    public virtual void OnShow(float speed) {}
    public virtual void OnInstantShow() {}
    public virtual void OnSet(float alpha, float speed) {}
    public virtual void OnInstantSet(float alpha) {}
    public virtual void OnHide(float speed) {}
    public virtual void OnInstantHide() {}
    public virtual void OnCancel(bool stopDead) {}
    public virtual void OnStop() {}
    public virtual void OnBlock() {}
    public virtual void OnUnblock() {}
    public virtual void OnDoneFading() {}
}
