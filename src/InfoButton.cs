/*
 * Toggles the skill list open and closed from one button. Each click reports the current flag
 * through the UI event service before flipping it, so true means open and false means close. The
 * click then plays the same slide clip forward or in reverse, and ChangeSprite picks the icon from
 * the flipped flag.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animation), typeof(Image))]
public class InfoButton : MonoBehaviour
{
    public Sprite Info;
    public Sprite Back;

    private bool openSkillList;
    private Animation animationPlayer;
    private Image image;

    private UIEventsService eventService = UIEventsService.Instance;

	private void Start ()
	{
	    openSkillList = true;
	    animationPlayer = GetComponent<Animation>();
	    image = GetComponent<Image>();
	}

    public void HandleClick()
    {
        if (openSkillList)
        {
            eventService.FireInfoButtonClick(openSkillList);
            openSkillList = false;
            PlayNormalAnimation();
        }
        else
        {
            eventService.FireInfoButtonClick(openSkillList);
            openSkillList = true;
            PlayBackwardAnimation();
        }
    }

    public void ChangeSprite()
    {
        if (openSkillList)
        {
            image.sprite = Info;
        }
        else
        {
            image.sprite = Back;
        }
    }

    private void PlayBackwardAnimation()
    {
        // A negative speed, with time set to the clip length, plays the slide from its end back to
        // its start.
        animationPlayer["InfoToRight"].speed = -1;
        animationPlayer["InfoToRight"].time = animationPlayer["InfoToRight"].length;
        animationPlayer.Play("InfoToRight");
    }

    private void PlayNormalAnimation()
    {
        animationPlayer["InfoToRight"].speed = 1;
        animationPlayer["InfoToRight"].time = 0;
        animationPlayer.Play("InfoToRight");
    } 

}
