using UnityEngine;

/// <summary>
/// Holds the game's state across the level: its status ("Win", "Loose"), the 1-based current
/// level and whether the tutorials already counted their objective.
/// </summary>
public class GameManager : BravoBex.SingletonPattern<GameManager>
{
    public string GameStatus;
    public int CurrentLevel = 1;
    public bool gameover;
}
