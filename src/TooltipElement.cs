/*
 * Shows one element of the upcoming spell as a tooltip icon while the next-spell button is held
 * down. Each instance picks its element by Index from the spell's element list. The hided flag
 * stops the show and hide animations from replaying when the icon is already in that state.
 * Releasing or leaving the button, or the game ending or being lost, plays the hide animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animation), typeof(Image))]
public class TooltipElement : MonoBehaviour
{
	public int Index;
	public List<Sprite> ElementSprites;
	private Animation animationPlayer;
	private Image image;
	private bool hided;

	private UIEventsService eventService = UIEventsService.Instance;
	private InvokerService service = InvokerService.Instance;

	// Use this for initialization
	void Start()
	{
		this.hided = true;
		this.image = this.GetComponent<Image>();
		this.animationPlayer = this.GetComponent<Animation>();
		this.eventService.NextSpellButtonLongDown += this.HandleNextSpellButtonLongDown;
		this.eventService.NextSpellButtonUp += this.HandleNextSpellButtonUpOrLeave;
		this.eventService.NextSpellButtonPointerLeft += this.HandleNextSpellButtonUpOrLeave;
		this.service.GameEnded += this.HandleGameFinish;
		this.service.GameLost += this.HandleGameFinish;
		this.service.NextSpellRandomized += this.HandleNextSpellRandom;
	}

	private void HandleGameFinish(int obj)
	{
		this.HandleNextSpellButtonUpOrLeave();
	}

	private void HandleNextSpellRandom(KeyValuePair<string, List<InvokerService.Elements>> nextSpell)
	{
		// The element's enum value indexes ElementSprites. For example, with Index 1 and a list
		// whose second entry has value 2, the sprite becomes ElementSprites[2].
		this.image.sprite = this.ElementSprites[(int)nextSpell.Value[this.Index]];

		if (!this.hided)
		{
			if (this.animationPlayer.isPlaying)
			{
				this.animationPlayer.Stop();
			}

			// A new spell hides the tooltip at once by zeroing alpha rather than animating,
			// because the sprite has already changed and a fade would show the new element.
			this.image.color = new Color(this.image.color.r, this.image.color.g, this.image.color.b, 0);
			this.hided = true;
		}
	}

	private void HandleNextSpellButtonUpOrLeave()
	{
		if (!this.hided)
		{
			if (this.animationPlayer.isPlaying)
			{
				this.animationPlayer.Stop();
			}

			this.animationPlayer.Play("tooltipElementHide");
			this.hided = true;
		}
	}

	private void HandleNextSpellButtonLongDown()
	{
		if (this.hided)
		{
			if (this.animationPlayer.isPlaying)
			{
				this.animationPlayer.Stop();
			}

			this.animationPlayer.Play("tooltipElementShow");
			this.hided = false;
		}
	}

	void OnDestroy()
	{
		this.eventService.NextSpellButtonLongDown -= this.HandleNextSpellButtonLongDown;
		this.eventService.NextSpellButtonUp -= this.HandleNextSpellButtonUpOrLeave;
		this.eventService.NextSpellButtonPointerLeft -= this.HandleNextSpellButtonUpOrLeave;
		this.service.GameEnded -= this.HandleGameFinish;
		this.service.GameLost -= this.HandleGameFinish;
		this.service.NextSpellRandomized -= this.HandleNextSpellRandom;
	}
}
