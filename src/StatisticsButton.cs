/*
 * Shows and hides a panel of social options, reporting each change through OptionsToggled and
 * OptionsHided while isToggled holds the current state. Clicking an achievement or leaderboard
 * button, starting play, or opening the wiki from the info button all close the options. While the
 * wiki is open, this button is disabled and hidden until the wiki hide animation ends.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public class StatisticsButton : MonoBehaviour
{
	public SocialButtons AchievementButton;

	public SocialButtons LeaderboardButton;
	private bool isToggled;

	private Button button;
	private Image image;

	private UIEventsService eventService = UIEventsService.Instance;

	public event Action OptionsToggled;

	public event Action OptionsHided;

	// Use this for initialization
	void Start()
	{
		this.image = this.GetComponent<Image>();
		this.button = this.GetComponent<Button>();

		// Both social buttons must be set for either of them to close the options on click.
		if (this.AchievementButton != null && this.LeaderboardButton != null)
		{
			this.AchievementButton.ButtonClicked += this.HideOptions;
			this.LeaderboardButton.ButtonClicked += this.HideOptions;
		}

		this.eventService.PlayButtonClicked += this.HandlePlayButtonClick;
		this.eventService.InfoButtonClicked += this.HandleInfoButtonClick;
		this.eventService.WikiAnimationHideEnded += this.HandleWikiHideAnimationEnd;
	}

	private void HandleWikiHideAnimationEnd()
	{
		this.button.interactable = true;
		this.image.enabled = true;
	}

	private void HandleInfoButtonClick(bool openWiki)
	{
		if (openWiki)
		{
			if (this.isToggled)
			{
				this.HideOptions();
			}

			// Re-enabled only by HandleWikiHideAnimationEnd.
			this.button.interactable = false;
			this.image.enabled = false;
		}
	}

	public void HandleClick()
	{
		if (this.isToggled)
		{
			this.HideOptions();
		}
		else
		{
			this.ToggleOptions();
		}
	}

	private void HandlePlayButtonClick(bool gameStarted)
	{
		if (this.isToggled)
		{
			this.HideOptions();
		}
	}

	/// <summary>
	/// OptionsHided is raised even when the options are already hidden, because social button
	/// clicks call this without checking isToggled.
	/// </summary>
	private void HideOptions()
	{
		this.isToggled = false;

		if (this.OptionsHided != null)
		{
			this.OptionsHided();
		}
	}

	private void ToggleOptions()
	{
		this.isToggled = true;

		if (this.OptionsToggled != null)
		{
			this.OptionsToggled();
		}
	}

	void OnDestroy()
	{
		this.eventService.PlayButtonClicked -= this.HandlePlayButtonClick;
		this.eventService.InfoButtonClicked -= this.HandleInfoButtonClick;
		this.eventService.WikiAnimationHideEnded -= this.HandleWikiHideAnimationEnd;
	}
}
