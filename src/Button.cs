/*
 * Runs a clickable 3D button from Unity mouse events. Press, hover and release set IsDown and
 * IsOver, and UpdateState then picks one visual state and hands it to ClickBehaviour, which also
 * receives the click actions. A press plays a sound and, with HasShadow, shifts the button by
 * ShadowShift while moving the shadow back. Up reverses that shift only if the button was down.
 * While IsDisabled, every handler does nothing, and most pointer handlers also ignore input while
 * two or more touches are active.
 */
using System.Collections;
using Assets.Torvavan.Seldelio;
using Torvavan.Seldelio;
using UnityEngine;

public class Button : MonoBehaviour {
    public bool IsDown;
    public bool IsOver;
    public bool IsDisabled;

    public AudioClip DownSound;
    public AudioClip UpSound;
    public AudioClip CancelSound;
    public AudioClip PopUpSound;
    public float SoundFxVolume = 0.3f;

    public bool HasShadow;

    private GameObject _shadow;
    private AnchorSized _anchorSized;
    private AudioSource _audioSource;

    public Color NormalColor = Get.BtnPlayNorm;
    public Color OverColor = Get.BtnPlayOver;
    public Color ClickColor = Get.BtnPlayDown;

    private Vector3 _shadowShift = Vector3.zero;

    public ClickBehaviour ClickBehaviour;

    public GameObject Shadow {
        get {
            // The shadow is the third child (index 2), cached on first use; with fewer children
            // GetChild throws.
            return _shadow ?? (_shadow = transform.GetChild(2).gameObject);
        }
    }

    public AnchorSized AnchorSized {
        get { return _anchorSized ?? (_anchorSized = GetComponent<AnchorSized>()); }
    }

    public AudioSource AudioSource {
        get { return _audioSource ?? (_audioSource = GetComponent<AudioSource>()); }
    }

    public Vector3 ShadowShift {
        get {
            // Zero means "not yet computed". For example, a shadow at local y -0.1 gives a shift
            // of (0, -0.1, 0).
            if (_shadowShift == Vector3.zero) {
                _shadowShift = new Vector3(0, Shadow.transform.localPosition.y, 0);
            }
            return _shadowShift;
        }
    }

    void Start() {
    }

    void Update() {
    }
    
    public void OnLeftClick() {
        if (IsDisabled) {
            return;
        }
        if (Input.touchCount >= 2) {
            return;
        }
        // ClickBehaviour must be assigned; every state and click call goes through it.
        ClickBehaviour.OnLeftClick();

        // force it off
        IsOver = false;
        // With IsDown still true this shows the down state; the later Up in OnMouseUp then drops
        // to normal rather than hover.
        UpdateState();
    }

    public void OnMiddleClick() {
        if (IsDisabled) {
            return;
        }

        ClickBehaviour.OnMiddleClick();
    }

    public void OnRightClick() {
        if (IsDisabled) {
            return;
        }

        ClickBehaviour.OnRightClick();
    }

    public void OnMouseOver() {
        if (IsDisabled) {
            return;
        }
        if (Input.touchCount >= 2) {
            return;
        }

        IsOver = true;
        UpdateState();
    }

    public void OnMouseEnter() {
        if (IsDisabled) {
            return;
        }
        if (Input.touchCount >= 2) {
            return;
        }

        IsOver = true;
        UpdateState();
    }

    public void OnMouseExit() {
        if (IsDisabled) {
            return;
        }

        if (Input.touchCount >= 2) {
            return;
        }

        IsOver = false;
        UpdateState();

        // Leaving while pressed cancels the press: a cancel sound plays and the button lifts
        // without a click.
        if (!IsDown) {
            return;
        }

        if (!Globals.IsSoundMute && CancelSound != null) {
            AudioSource.PlayOneShot(CancelSound, SoundFxVolume);
        }

        Up();
    }

    public void OnMouseDown() {
        if (IsDisabled) {
            return;
        }

        if (Input.touchCount >= 2) {
            return;
        }

        Down();
    }

    public void OnMouseUp() {
        if (IsDisabled) {
            return;
        }

        // A release counts as a click only while still pressed and over the button. The button
        // is lifted either way.
        if (IsDown && IsOver && Input.touchCount < 2) {
            if (!Globals.IsSoundMute && UpSound != null) {
                AudioSource.PlayOneShot(UpSound, SoundFxVolume);
            }

            OnLeftClick();

            // mobile OnMouseOver is not the best way to check if we are over the button or not.
            if (Input.touchCount == 1) {
                IsOver = false;
            }
        }
        // Up runs even when the release was not a click, so the press shift is always undone.
        Up();
    }

    private void Down() {
        // Stops a repeated press from applying the shadow shift twice.
        if (IsDown) {
            return;
        }

        IsDown = true;

        UpdateState();

        if (HasShadow) {
            // The shadow is a child, so its local move works against the parent's world move. With
            // shift (0, -0.1, 0) the button drops 0.1 and the shadow's local y rises 0.1.
            Shadow.transform.localPosition -= ShadowShift;
            transform.position += ShadowShift;
        }

        // play a button sound
        if (!Globals.IsSoundMute && DownSound != null) {
            AudioSource.PlayOneShot(DownSound, SoundFxVolume);
        }
    }

    private void Up() {
        // Checking IsDown keeps repeated Up calls from shifting the button further.
        if (IsDown && HasShadow) {
            Shadow.transform.localPosition += ShadowShift;
            transform.position -= ShadowShift;
        }

        IsDown = false;
        UpdateState();
    }

    // called from out side - turn on and off buttons
    // ... this sets the mode back to normal
    public void UpdateState() {
        // Down takes priority over hover, and hover over normal.
        if (IsDown) {
            StateDown();
        }
        else if (IsOver) {
            StateHover();
        }
        else {
            StateNormal();
        }
    }

    protected void StateDown() {
        ClickBehaviour.StateDown();
    }

    protected void StateHover() {
        // hover on mobile is odd:
        // a first press turns hover on and the click seems to fail
        if (PlatformManager.IsDesktop) {
            // On other platforms nothing is called here, so the previous visual state stays.
            ClickBehaviour.StateHover();
        }
    }

    protected void StateNormal() {
        ClickBehaviour.StateNormal();
    }

    public void TempDisable(float seconds) {
        IsDisabled = true;
        // Each call starts its own timer, so an earlier timer can re-enable the button before a
        // later one ends.
        StartCoroutine(EnableIn(seconds));
    }

    IEnumerator EnableIn(float seconds) {
        yield return new WaitForSeconds(seconds);
        IsDisabled = false;
    }

    public void Enable() {
        IsDisabled = false;
    }

    public void Disable() {
        IsDisabled = true;
    }

    public void Hide() {
        Disable();
        // Needs a Collider and a Renderer on this object. The loop below also covers children,
        // including this object's own renderer.
        GetComponent<Collider>().enabled = false;
        GetComponent<Renderer>().enabled = false;

        var components = GetComponentsInChildren<Renderer>();
        foreach (var component in components) {
            component.enabled = false;
        }
    }

    public void Show() {
        // Show mirrors Hide and re-enables input as well as visibility.
        Enable();
        GetComponent<Collider>().enabled = true;
        GetComponent<Renderer>().enabled = true;

        var components = GetComponentsInChildren<Renderer>();
        foreach (var component in components) {
            component.enabled = true;
        }

    }
}
