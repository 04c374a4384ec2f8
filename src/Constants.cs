/*
 * Named string constants for stored player values and scene names, so callers share one spelling.
 */
using UnityEngine;

public class Constants
{
    public const string PLAYER_COINS = "playercoins";
    public const string PLAYER_SCORE = "playerScore";
    public const string PLAYER_HIGHSCORE = "highscore";

    public const string SCENE_GAME = "Game";
    public const string SCENE_SPLASH = "Splash";
}
