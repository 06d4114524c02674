/*
 * Checks ResetTags on the loaded level. An extra object nested below Pickel stays Untagged, so
 * tags reach only two levels below each group. Floor and Fels move to layer 6, while the Obstacles
 * group itself stays on layer 0.
 */
using UnityEngine;
using Xunit;

public class WorldTests
{
    [Fact]
    public void ResetTagsTagsTwoLevelsOfTheGroupsAndPutsGroundAndObstaclesOnTheGroundLayer()
    {
        Play.Level("");
        var deep = new GameObject("Deep");
        deep.transform.SetParent(GameObject.Find("Pickel").transform);
        GameObject.Find("WorldTagCreator").GetComponent<WorldTagCreator>().ResetTags();

        Assert.Equal("Collectable", GameObject.Find("PickelPivot").tag);
        Assert.Equal("Collectable", GameObject.Find("Pickel").tag);
        Assert.Equal("Untagged", deep.tag);
        Assert.Equal("Placeable", GameObject.Find("Edelstein1").tag);
        Assert.Equal("Placeable", GameObject.Find("LoreTrigger").tag);
        Assert.Equal("Interactionable", GameObject.Find("Truhe").tag);
        Assert.Equal(6, GameObject.Find("Floor").layer);
        Assert.Equal(6, GameObject.Find("Fels").layer);
        Assert.Equal(0, GameObject.Find("Obstacles").layer);
    }
}
