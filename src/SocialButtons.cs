/*
 * Animates a social button in and out as the statistics button shows or hides its options, and
 * re-raises its own clicks as ButtonClicked. Start subscribes to StatButton's events, so
 * StatButton must be assigned before the scene starts.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animation), typeof(Image))]
public class SocialButtons : MonoBehaviour
{
	public StatisticsButton StatButton;
	public string HideButtonAnimation;
	public string ToggleAnimation;
	private Animation animationPlayer;
	private Image image;

	public event Action ButtonClicked;

	// Use this for initialization
	void Start()
	{
		this.animationPlayer = this.GetComponent<Animation>();
		this.image = this.GetComponent<Image>();
		this.StatButton.OptionsToggled += this.HandleOptionsToggle;
		this.StatButton.OptionsHided += this.HandleOptionsHide;
	}

	public void HandleClick()
	{
		if (this.ButtonClicked != null)
		{
			this.ButtonClicked();
		}
	}

	/// <summary>
	/// Stopping mid-animation would leave the button partly shown, so alpha is forced to 0 instead;
	/// otherwise the hide clip plays from rest.
	/// </summary>
	private void HandleOptionsHide()
	{
		if (this.animationPlayer.isPlaying)
		{
			this.animationPlayer.Stop();
			this.image.color = new Color(this.image.color.r, this.image.color.g, this.image.color.b, 0);
		}
		else
		{
			this.animationPlayer.Play(this.HideButtonAnimation);
		}
	}

	private void HandleOptionsToggle()
	{
		if (this.animationPlayer.isPlaying)
		{
			this.animationPlayer.Stop();
		}

		this.animationPlayer.Play(this.ToggleAnimation);
	}
}
