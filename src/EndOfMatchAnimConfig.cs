/*
 * Durations for end-of-match speech and reward animations, each defaulting to 1; VisualConfig
 * holds one.
 */
using UnityEngine;

public class EndOfMatchAnimConfig
{
    public float CharacterSpeechDuration = 1f;
    public float CharacterRewardDuration = 1f;
    public float EndGameRewardDuration = 1f;
}
