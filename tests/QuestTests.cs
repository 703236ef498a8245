/*
 * Checks the bike level's tutorial chain and quest objectives. The tests reshape the existing
 * tutorials and quest by changing orders and adding components, then place trigger boxes with the
 * Trigger helper so that the stub physics sends OnTriggerEnter when a form moves into them. They
 * assert on the shown texts and on LevelManager's objective count; the last test checks Player's
 * delayed hammer on its own.
 */
using QuestSystem;
using UnityEngine;
using Xunit;

public class QuestTests : Scene
{
    /// <summary>
    /// Creates a unit trigger box on a new object placed through Level.Make and returns the added T
    /// so the caller can set its fields.
    /// </summary>
    static T Trigger<T>(string name, float x, float z) where T : Component
    {
        GameObject area = Level.Make(name, null, x, z);
        area.AddComponent<Collider>().isTrigger = true;
        return area.AddComponent<T>();
    }

    [Fact]
    public void TutorialStepsRunInOrderAndCountOneObjectiveOnceAtTheEnd()
    {
        Level level = new Level("bike");
        TutorialManager tutorials = TutorialManager.Instance;
        ((KeyTutorial)tutorials.GetTutorialByOrder(0)).keys.Add("Jump");
        tutorials.GetTutorialByOrder(2).order = 4;
        HoldButtonTutorial hold = tutorials.gameObject.AddComponent<HoldButtonTutorial>();
        hold.order = 2;
        hold.movementTime = 1;
        hold.explanation = "Hold";
        PickUpTutorial pickUp = tutorials.gameObject.AddComponent<PickUpTutorial>();
        pickUp.order = 3;
        pickUp.ammoId = 7;
        pickUp.explanation = "Pick up the ammo";
        // Two pick-ups with different ids show that only the one whose id matches ammoId, 7,
        // advances the chain.
        Trigger<PickUp>("Stone", 30, 0).id = 6;
        Trigger<PickUp>("Ammo", -30, 0).id = 7;

        Transform();
        Assert.Equal("Press T to transform", level.tutorialText.text);
        Input.PressButton("Jump");
        Run(0.1f);
        Assert.Equal("Walk with the arrows", level.tutorialText.text);
        // A second of walking backwards doesn't finish the walking step, but 1.1 s forward does.
        Input.SetAxis("Vertical", -1);
        Run(1);
        Assert.Equal("Walk with the arrows", level.tutorialText.text);
        Input.SetAxis("Vertical", 1);
        Run(1.1f);
        Input.SetAxis("Vertical", 0);
        Assert.Equal("Hold", level.tutorialText.text);

        // Neither press reaches movementTime of 1 s alone. Together the presses cover 1.1 s, and
        // the step advances.
        hold.UpDown(true);
        Run(0.6f);
        hold.UpDown(false);
        Run(0.5f);
        hold.UpDown(true);
        Run(0.5f);
        Assert.Equal("Pick up the ammo", level.tutorialText.text);

        Transform robot = level.player.controllers[1].transform;
        robot.position = new Vector3(30, 0, 0);
        Run(0.1f);
        Assert.Equal("Pick up the ammo", level.tutorialText.text);
        robot.position = new Vector3(-30, 0, 0);
        Run(0.1f);
        Assert.Equal("Aim with Fire2 and shoot the robot with Fire1", level.tutorialText.text);

        // The enemy's death counts one objective and the finished chain one more, leaving 2. The
        // count stays at 2 when the manager deactivates itself 1.1 s later.
        level.enemy.GetComponent<Health>().TakeDamage(100);
        Run(1);
        Assert.Equal("Destroy The Enemy Robot", level.tutorialText.text);
        Assert.Equal(2, LevelManager.Instance.Objectives);
        Run(1.1f);
        Assert.False(tutorials.gameObject.activeSelf);
        Assert.Equal(2, LevelManager.Instance.Objectives);
    }

    [Fact]
    public void AGapInTheTutorialOrdersStopsTheChain()
    {
        Level level = new Level("bike");
        // Moving step 1 to order 5 leaves no step 1, so the chain stays on its first text. Only
        // the enemy's death is counted, which leaves 3.
        TutorialManager.Instance.GetTutorialByOrder(1).order = 5;
        Transform();
        level.enemy.GetComponent<Health>().TakeDamage(100);
        Run(3);
        Assert.Equal("Press T to transform", level.tutorialText.text);
        Assert.Equal(3, LevelManager.Instance.Objectives);
    }

    [Fact]
    public void QuestObjectivesRunOneAtATimeAndCountOneObjectiveOnce()
    {
        Level level = new Level("bike");
        Quest quest = Object.FindObjectOfType<QuestManager>().quest[0];
        AttatchTruckObjective truck = Level.Make("Truck", quest.transform).AddComponent<AttatchTruckObjective>();
        truck.toState = true;
        InventoryObjective boxes = Level.Make("Boxes", quest.transform).AddComponent<InventoryObjective>();
        boxes.itemID = 3;
        boxes.amount = 2;
        quest.objectives.Add(truck);
        quest.objectives.Add(boxes);
        // Both added objectives start inactive, and the quest switches each one on only after the
        // previous one is done.
        truck.gameObject.SetActive(false);
        boxes.gameObject.SetActive(false);
        Trigger<AttatchTruckTrigger>("TruckArea", 30, 0);
        Trigger<PickUp>("Box1", -30, 0).id = 3;
        Trigger<PickUp>("Box2", -30, 10).id = 3;

        Run(3);
        Assert.True(quest.gameObject.activeSelf);
        // The bike starts 25 M from the location, and moving it to (0, 0, 20) finishes that
        // objective.
        Assert.Equal("Get to Location\n  Distance \n25 M", level.objectivesText.text);
        Transform bike = level.player.controllers[0].transform;
        bike.position = new Vector3(0, 0, 20);
        Run(0.1f);
        Assert.Equal("Transform into the robot", level.objectivesText.text);

        Transform();
        Assert.True(truck.gameObject.activeSelf);
        Transform robot = level.player.controllers[1].transform;
        robot.position = new Vector3(30, 0, 0);
        Run(0.1f);
        Assert.True(boxes.gameObject.activeSelf);

        // The first box is one of the 2 needed. The second completes the quest, which counts one
        // objective (3 left) and doesn't count again a second later.
        robot.position = new Vector3(-30, 0, 0);
        Run(0.1f);
        Assert.True(boxes.gameObject.activeSelf);
        robot.position = new Vector3(-30, 0, 10);
        Run(0.1f);
        Assert.Equal("Succssess", level.objectivesText.text);
        Assert.Equal(3, LevelManager.Instance.Objectives);
        Run(1);
        Assert.Equal(3, LevelManager.Instance.Objectives);
    }

    [Fact]
    public void PlayerGetsItsHammerHalfASecondAfterItsStart()
    {
        Player player = Level.Make("Player").AddComponent<Player>();
        player.hasHammer = true;
        GameObject axe = Level.Make("Axe");
        axe.SetActive(false);
        // Level.Set stores the axe in the player's "Axe" member. The axe is still off at 0.4 s and
        // on by 0.6 s.
        Level.Set(player, "Axe", axe);
        Run(0.4f);
        Assert.False(axe.activeSelf);
        Run(0.2f);
        Assert.True(axe.activeSelf);
    }
}
