/*
 * Single shared instance that passes UI actions to subscribers through events. Each event is
 * raised by a matching Fire method that does nothing when no handler is attached. The instance is
 * created eagerly in the static field initializer, so every caller shares it.
 */
using System;

public sealed class UIEventsService
{
	private static UIEventsService _instance = new UIEventsService();

	public static UIEventsService Instance
	{
		get { return _instance; }
	}

	public event Action<bool> PlayButtonClicked;

	public event Action<bool> InfoButtonClicked;

	public event Action WikiAnimationHideEnded; 

	public event Action ReplayButtonClicked; 

	public event Action NextSpellButtonLongDown; 

	public event Action NextSpellButtonUp; 

	public event Action NextSpellButtonPointerLeft; 

	public void FirePlayButtonClick(bool gameStarted)
	{
		if (this.PlayButtonClicked != null)
		{
			this.PlayButtonClicked(gameStarted);
		}
	}

	public void FireReplayButtonClick()
	{
		if (this.ReplayButtonClicked != null)
		{
			this.ReplayButtonClicked();
		}
	}

	public void FireInfoButtonClick(bool openSkillList)
	{
		if (this.InfoButtonClicked != null)
		{
			this.InfoButtonClicked(openSkillList);
		}
	}

	public void FireWikiAnimationHideEnd()
	{
		if (this.WikiAnimationHideEnded != null)
		{
			this.WikiAnimationHideEnded();
		}
	}

	public void FireNextSpellButtonLongDown()
	{
		if (this.NextSpellButtonLongDown != null)
		{
			// Unlike the other Fire methods, this one does not call handlers directly but passes
			// the call to Loom.QueueOnMainThread; the event is read again when the queued action
			// runs.
			Loom.QueueOnMainThread(() => this.NextSpellButtonLongDown());
		}
	}

	public void FireNextSpellButtonUp()
	{
		if (this.NextSpellButtonUp != null)
		{
			this.NextSpellButtonUp();
		}
	}

	public void FireNextSpellButtonPointerLeave()
	{
		if (this.NextSpellButtonPointerLeft != null)
		{
			this.NextSpellButtonPointerLeft();
		}
	}
} 
