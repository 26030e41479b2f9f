/*
 * Serializable record pairing a stage index and difficulty level with a float duration.
 */
using System;


[Serializable]
public class Highscore
{
	public int stageIndex;
	public int difficultyLevel;
	public float duration;
}
