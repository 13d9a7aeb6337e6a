/*
 * Plays the Click clip once at 30% volume per click; PlayOneShot lets clicks overlap.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundButtonBase : MonoBehaviour
{
	public AudioClip Click;
	private AudioSource player;

	void Start()
	{
		this.player = this.GetComponent<AudioSource>();
	}

	public void HandleClick()
	{
		this.player.PlayOneShot(this.Click, 0.3f);
	}
}
