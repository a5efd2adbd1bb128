/*
 * Shows a text message for a limited time. Show sets the text and a deadline, Update calls Hide
 * once that deadline passes, and Hide starts a FadeOutSpeed-long wait after which Update clears
 * the text and goes inactive. With the defaults, Show at t=10 hides at about t=14 and clears at
 * about t=15.
 */
using UnityEngine;

public class MessageBox : MonoBehaviour {

	public float FadeOutTime;
	public float DeactivateTime;

	public float FadeInSpeed = 0.4f;
	public float FadeOutSpeed = 1f;

	public bool IsActive;
	public bool IsFading;

	private TextMesh _messageTextMesh;
	public TextMesh MyMesh
	{
		get
		{
			if(_messageTextMesh == null)
			{
				_messageTextMesh = GetComponentInChildren<TextMesh>();
			}
			return _messageTextMesh;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if(IsActive)
		{
			if(IsFading)
			{
				if(Time.time > DeactivateTime)
				{
					IsActive = false;
					IsFading = false;
					MyMesh.text = "";
				}
			}
			else
			{
				if(Time.time > FadeOutTime)
				{
					Hide();
				}
			}
		}
	}

	public void Hide()
	{
		DeactivateTime = Time.time + FadeOutSpeed;
		IsFading = true;
	}

	public void Show(string message, float duration = 4f)
	{
		MyMesh.text = message;
		IsActive = true;
		// Cancels a pending fade, so a message shown mid-fade gets its full duration.
		IsFading = false;
		FadeOutTime = Time.time + duration;
	}
}
