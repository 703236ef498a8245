using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's UI elements.
/// </summary>
[System.Serializable]
public class GameElements
{
    public Text objectivesText;
    public Text instructionText;
    public Button fireButton;
}

/// <summary>
/// Counts the level's objectives and decides its outcome.
/// </summary>
public class LevelManager : BravoBex.SingletonPattern<LevelManager>
{
    public int Objectives;
    public bool IsPlayerDie;
    public string instruction;
    public GameElements Game_Elements;

    bool instructionShown;

    /// <summary>
    /// The 1-based level number, kept by the GameManager.
    /// </summary>
    public int Current
    {
        get { return GameManager.Instance.CurrentLevel; }
    }

    /// <summary>
    /// The player's current form.
    /// </summary>
    public GameObject PlayerMain
    {
        get { return Character.Instance.currentController; }
    }

    /// <summary>
    /// The level is lost once the player died, and won once no objective is left.
    /// </summary>
    public void OnLevelCheck()
    {
        if (GameManager.Instance.GameStatus == "Loose")
        {
            ShowInstruction("Level Failed");
        }
        else if (Objectives <= 0)
        {
            GameManager.Instance.GameStatus = "Win";
            ShowInstruction("Level Complete");
        }
    }

    /// <summary>
    /// Shows the level's instruction once; later calls leave the text as it is.
    /// </summary>
    public void ShowInstruction()
    {
        if (!instructionShown)
        {
            instructionShown = true;
            ShowInstruction(instruction);
        }
    }

    public void ShowInstruction(string text)
    {
        Game_Elements.instructionText.text = text;
    }
}
