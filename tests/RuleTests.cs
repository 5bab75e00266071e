/*
 * Checks edge rules of the game scripts by building the example scenes and playing frames on the
 * stub engine: mission text wrapping, the promo retry's ship, dev mode's level override, when
 * laser markers and a def's target tag apply, the tank level's fallback enemy count and the door's
 * single cut. These tests share the scene list and Constants with ScriptTests and run one at a
 * time under that file's assembly setting.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the scripts' work rests on.</summary>
public class RuleTests {
    [Theory]
    [InlineData("one two three", 7, "one two\nthree")]
    [InlineData("a unbreakableword b", 5, "a\nunbreakableword\nb")]
    [InlineData("", 5, "")]
    public void MissionTextWrapsBetweenWords(string text, int size, string wrapped) {
        // "one two" is 7 characters and fits size 7 but adding " three" would not; a word longer
        // than the size keeps a line of its own, whole; empty text stays empty.
        Assert.Equal(wrapped, Constants.ResolveTextSize(text, size));
    }

    [Fact]
    public void PromoRetryPicksTheDiscountedShip() {
        Assert.Equal("Ship3", ScriptTests.LoadShip(true).name);
        // Sets the shared static flag back to false for the tests that run after this one.
        Constants.retryWithPromoTank = false;
    }

    [Fact]
    public void DevModeOverridesTheSelectedLevel() {
        StickManSpawnManager m = Scenes.EscapeLevel(4);
        // Set first, so the assert shows that dev mode writes its own level, 4, over the 9 during
        // the first frame.
        Constants.Selected_Level = 9;
        m.isDevMode = true;
        m.selectedLevel = 4;
        Time.PlayFrame(0.02f);
        Assert.Equal(4, Constants.Selected_Level);
        Assert.Equal(3, ScriptTests.Enemies().Length);
    }

    [Fact]
    public void WithoutBlinkingOnlyTheInvisibleLaserTakesItsMarkersScale() {
        StickManSpawnManager m = Scenes.EscapeLevel(3);
        m.LaserFence = Scenes.Prefab("PlainLaser");
        m.InvisibleLaserFence = Scenes.Prefab("PlainInvisibleLaser");
        Time.PlayFrame(0.02f);
        Assert.Equal(1, GameObject.Find("PlainLaser(Clone)").transform.localScale.y);
        // The plain laser keeps its prefab scale of 1 while the invisible one takes the marker's
        // 2.
        Assert.Equal(2, GameObject.Find("PlainInvisibleLaser(Clone)").transform.localScale.y);
    }

    [Fact]
    public void TargetTagReplacesThePrefabsOnlyWhenSet() {
        Scenes.EscapeLevel(3);
        ((StickManSpawnDef)Resources.Load("LevelDetails_EscapePlan/Lvl3", typeof(StickManSpawnDef))).Target_Tag = "Friend";
        Time.PlayFrame(0.02f);
        // Compare EscapeLevelSpawnsItsDef, where the unset tag leaves every enemy targeting
        // "Player".
        Assert.All(ScriptTests.Enemies(), e => Assert.Equal("Friend", e.GetComponent<AIController>().PrimaryTarget_Tag));
    }

    [Fact]
    public void TankWithNoEnemiesFallsBackToThree() {
        Tank3DLevelController tank = Scenes.TankLevel(true, 0);
        Scenes.Play(0.125f);
        Assert.Equal(3, tank.TotalEnemies);
        tank.gameObject.SendMessage("EnemyDied");
        tank.gameObject.SendMessage("EnemyDied");
        // Two deaths of the three fallback enemies are not yet enough to finish the level.
        Assert.Null(GameObject.Find("LevelComplete"));
        tank.gameObject.SendMessage("EnemyDied");
        Assert.NotNull(GameObject.Find("LevelComplete"));
    }

    [Fact]
    public void DoorCountsOneCutPerDoor() {
        DoorCut door = Scenes.Door();
        Time.PlayFrame(0.5f);
        GameObject file = GameObject.Find("File");
        Scenes.Hit(door.gameObject, file, new Vector3(0, 1, 0));
        Scenes.Hit(door.gameObject, file, new Vector3(0, 1, 0));
        Assert.Equal(2, Constants.FileCutRemains);
        Scenes.Play(2, 0.5f);
        AudioSource sound = GameObject.Find("FileCutSound").GetComponent<AudioSource>();
        sound.Stop();
        Scenes.Hit(door.gameObject, file, new Vector3(0, 1, 0));
        // A hit after the door's cut leaves the count at 2 and does not restart the stopped sound.
        Assert.Equal(2, Constants.FileCutRemains);
        Assert.False(sound.isPlaying);
    }
}
