/*
 * Checks that destroying the last objective wins the level and that the player's death loses it,
 * each with its own instruction text.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Scene
{
    [Fact]
    public void ObjectivesCountedDownWinTheLevelAndThePlayersDeathLosesIt()
    {
        Level level = new Level("bike");
        Run(0.1f);
        // Forcing the count to 1 makes the tower's death alone end it.
        LevelManager.Instance.Objectives = 1;
        level.tower.GetComponent<Health>().TakeDamage(100);
        Assert.Equal("Win", GameManager.Instance.GameStatus);
        Assert.Equal("Level Complete", level.instructionText.text);

        Host.Clear();
        level = new Level("bike");
        Run(0.1f);
        level.player.myHealth.TakeDamage(100);
        Assert.Equal("Loose", GameManager.Instance.GameStatus);
        Assert.Equal("Level Failed", level.instructionText.text);
    }
}
