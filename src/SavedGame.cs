/*
 * Serializable record of the best score and the music setting.
 */
using System;

[Serializable]
public class SavedGame
{
	public int Record;

	public bool MusicEnabled;
}
