/*
 * Drives the item mechanics through Play and checks both the printed trace and the scene the run
 * leaves behind: selection by the camera ray, picking up into inventory slots, slot keys, mining
 * with the pickaxe, placing gems, the cart and the falling stone. Most cases start from a named
 * point of the walkthrough file and add a few input lines, so a renamed marker there fails them
 * through the assertion in Play.Walkthrough. The tests run one at a time, because Play redirects
 * the shared Console output.
 */
using UnityEngine;
using Xunit;

public class ItemTests
{
    /// <summary>
    /// These are properties, so the lookup runs on each use, after the run the assertion follows.
    /// </summary>
    static SelectorRayObject Selector => GameObject.Find("Main Camera").GetComponent<SelectorRayObject>();
    static Inventory Inventory => GameObject.Find("Inventory").GetComponent<Inventory>();

    [Fact]
    public void AnItemOrPlacingAreaStraightAheadWithinReachIsSelected()
    {
        // Each run first presses A for 0.42 s and then differs in pointer height and walking.
        // Straight ahead at height 480, the pickaxe is selected. After walking forward, a gem slot
        // becomes the placing area.
        Play.Level("A 0.42\nmouse=960,480");
        Assert.Equal("Pickel", Selector.selectedObject.name);
        Assert.Null(Selector.placingArea);

        Play.Level("W 1.44\nA 0.42\nmouse=960,570");
        Assert.Equal("Edelstein3", Selector.placingArea.name);
        Assert.Null(Selector.selectedObject);

        // After stepping back, the trace still names Pickel as ahead while nothing is selected, so
        // seeing an item and having it within reach are separate checks.
        Assert.Contains("ahead: Pickel", Play.Level("A 0.42\nS 1\nmouse=960,583"));
        Assert.Null(Selector.selectedObject);
    }

    [Fact]
    public void LeftClickPicksTheItemIntoTheNextSlotAndTheHand()
    {
        string output = Play.Walkthrough("the gems");
        Play.InOrder(output, "Tibu PickUp = True", "PickUpSound plays", "Tibu PickUp = False", "InventarField1 backgroundImage = Pickel");
        // The slot image appears 0.3 s of game time after the pick-up animation starts. TimeOf
        // reads the time at the start of each printed line, and the final 3 is the number of
        // decimal places compared.
        Assert.Equal(0.3f, Play.TimeOf(output, "backgroundImage = Pickel") - Play.TimeOf(output, "PickUp = True"), 3);
        // The pivot, not the item, is moved under the hand, while the held object is the item
        // itself.
        Assert.Equal("Hand", GameObject.Find("PickelPivot").transform.parent.name);
        Assert.Same(GameObject.Find("Pickel"), Inventory.holdingObject);
    }

    [Fact]
    public void AClickOnNothingPlaysTheAnimationWithoutSoundAndClicksWaitASecond()
    {
        // The clicks come 0.5 s and then 0.6 s apart. The second falls within a second of the
        // first and starts nothing. The third, 1.1 s after the first, starts the animation again,
        // giving two.
        string output = Play.Level("Mouse0 0.5\nMouse0 0.6\nMouse0");
        Assert.Equal(2, Play.Count(output, "Tibu PickUp = True"));
        Assert.DoesNotContain("PickUpSound", output);
    }

    [Fact]
    public void AFullInventoryTakesNothing()
    {
        string output = Play.Walkthrough("the gems into the slots");
        // Seven pick-ups fill the seven slots. The coal still ahead after that stays under
        // Collectables.
        Assert.Equal(7, Play.Count(output, "PickUpSound plays"));
        Assert.Equal(7, Play.Count(output, "Tibu PickUp = True"));
        Assert.Contains("ahead: Kohle1", output);
        Assert.Equal("Collectables", GameObject.Find("CoalPivot1").transform.parent.name);
    }

    [Fact]
    public void KeysOneToSevenSelectASlotAndAnEmptySlotHoldsNothing()
    {
        // Alpha3 picks the empty third slot: the pickaxe hides, slot 3 turns white, slot 1 goes
        // back to half-transparent black, and nothing is held.
        string output = Play.Walkthrough("the gems, mined", "Alpha3\n");
        Play.InOrder(output, "InventarField1 backgroundImage = Pickel", "Pickel hidden", "InventarField3 backgroundColor = RGBA(1, 1, 1, 1)",
            "InventarField1 backgroundColor = RGBA(0, 0, 0, 0.5)");
        Assert.Null(Inventory.holdingObject);

        output = Play.Walkthrough("the coals in the rock", "Alpha1\n");
        Play.InOrder(output, "Pickel shown", "Edelstein1 hidden", "InventarField1 backgroundColor = RGBA(1, 1, 1, 1)");
        Assert.Same(GameObject.Find("Pickel"), Inventory.holdingObject);
    }

    [Fact]
    public void ThePickaxeMinesAnItemOutOfTheRockThatCanThenBePickedUp()
    {
        // Mining plays its sound before the swing animation. The gem it frees is then picked up
        // into slot 2, and its pivot ends in the hand.
        string output = Play.Walkthrough("the coals in the rock");
        Play.InOrder(output, "SpitzhackeSound plays", "Tibu Pickel = True", "Tibu Pickel = False", "PickUpSound plays",
            "InventarField2 backgroundImage = Edelstein3");
        var pivot = GameObject.Find("EdelsteinPivot1").transform;
        Assert.Equal("Hand", pivot.parent.name);
        Assert.Equal("Collectable", pivot.Find("Edelstein1").tag);
    }

    [Fact]
    public void ThePickaxeSwingsBareWithNothingToMine()
    {
        // The pointer moves to the bottom edge before the right click, so the swing has no target
        // and no mining sound plays.
        string output = Play.Level("A 0.42\nmouse=960,480\nMouse0 1.1\nmouse=960,1080\nMouse1");
        Assert.Contains("Tibu Pickel = True", output);
        Assert.DoesNotContain("SpitzhackeSound", output);
    }

    [Fact]
    public void EachSlotTakesOneGemAndTheThirdOpensTheGate()
    {
        string output = Play.Walkthrough("the loose coals");
        Play.InOrder(output, "EdelsteinSlot1 hidden", "PlaceGemSound plays", "Edelstein1 shown", "PlaceGemSound plays", "PlaceGemSound plays",
            "MagischesTor openDoor = True");
        Assert.Equal(3, Play.Count(output, "PlaceGemSound plays"));

        // Two right clicks 1.1 s apart at one slot place a single gem, after which the library's
        // Edelstein2 is inactive.
        output = Play.Walkthrough("the gems into the slots", "D 2.14\nW 2.14\nmouse=960,570\nAlpha2\nMouse1 1.1\nMouse1 1.1\n");
        Assert.Equal(1, Play.Count(output, "PlaceGemSound plays"));
        Assert.False(GameObject.Find("ObjectLibrary").GetComponent<ObjectLibrary>().Edelstein2.activeSelf);
    }

    [Fact]
    public void FiveCoalsDoNotPullTheCartAndTheSixthDoes()
    {
        string output = Play.Walkthrough("the cart is pulled");
        // Matching "Start" and "Stop" with the newline counts only whole lines. Five stops come
        // before the sixth start, and only after that does the lore trigger hide and the cart get
        // pulled.
        Play.InOrder(output, "Stop\n", "Stop\n", "Stop\n", "Stop\n", "Stop\n", "Start\n", "LoreTrigger hidden", "GeneratorSound plays",
            "Seil PullLore = True", "Lore PullLore = True");
        Assert.Equal(6, Play.Count(output, "Start\n"));
        Assert.Equal(5, Play.Count(output, "Stop\n"));
    }

    [Fact]
    public void TheStoneFallsBeforeTheSceneCameraAndTheMainCameraComesBack()
    {
        // A null marker plays the whole walkthrough. The scene camera takes over 3 s after the
        // cart is pulled and hands back to the main camera once the stone has fallen, with no
        // exception printed along the way.
        string output = Play.Walkthrough(null);
        Play.InOrder(output, "Lore PullLore = True", "Scene Camera shown", "Main Camera hidden", "MainRoom PlayStone = True",
            "FallingStoneSound plays", "Main Camera shown", "Scene Camera hidden");
        Assert.Equal(3f, Play.TimeOf(output, "Scene Camera shown") - Play.TimeOf(output, "Lore PullLore = True"), 3);
        Assert.DoesNotContain("Exception", output);
    }
}
