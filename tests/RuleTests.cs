/*
 * Checks the smaller rules and edge cases behind the jobs: armor reduction, potion limits,
 * fireball contacts, map height, debug shortcuts and saving the achievement list. Block builds a
 * named box collider at a given position, size and layer for hand-built scenes.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : GameTest
{
    static GameObject Block(string name, Vector3 position, Vector3 size, int layer = 0)
    {
        var block = Scenes.Go(name);
        block.layer = layer;
        block.transform.position = position;
        block.AddComponent<BoxCollider>().size = size;
        return block;
    }

    [Fact]
    public void ArmorBlocksTwoDamagePerLevel()
    {
        PlayerPrefs.SetInt("ArmorLevel", 3);
        Load(1);
        var hero = Get<CharStat>();
        // Armor 3 blocks 2 × 3 = 6, so a hit of 6 does nothing and a hit of 8 costs 2. The
        // matching armor model is shown.
        hero.TakeDamage(6);
        Assert.Equal(50, CharStat.currentPlayerHP);
        hero.TakeDamage(8);
        Assert.Equal(48, CharStat.currentPlayerHP);
        Assert.NotNull(Find("Armor3"));
        Assert.Null(Find("Armor0"));
    }

    [Fact]
    public void PotionHealsUpToMaxOnlyWhenHurtAndWhileAnyRemain()
    {
        Load(1);
        var potion = Get<HealthPotion>();
        CharStat.currentPlayerHP = 45;
        // 45 HP heals up to the 50 cap. Clicking again at full HP uses no potion, so 4 remain, and
        // with none left nothing is healed.
        Click("Health");
        Assert.Equal(50, CharStat.currentPlayerHP);
        Click("Health");
        Assert.Equal(4, potion.currentNumbers);
        CharStat.currentPlayerHP = 20;
        potion.currentNumbers = 0;
        Click("Health");
        Assert.Equal(20, CharStat.currentPlayerHP);
    }

    [Fact]
    public void FireballBurstsOnEveryContactAndStopsAtTerrain()
    {
        Load(1);
        // A trigger bush at z = 3 and a wall on layer 10 at z = 6. The fireball bursts at the bush
        // and flies on, then bursts again and is removed at the wall, which survives.
        Block("Bush", new Vector3(0, 1, 3), Vector3.one).GetComponent<BoxCollider>().isTrigger = true;
        var wall = Block("Wall", new Vector3(0, 1, 6), Vector3.one, 10);
        Click("Ultimate");
        Host.Run(0.15f);
        Assert.NotNull(Find("Fireball(Clone)"));
        Assert.Equal(1, Count("FireballParticle(Clone)"));
        Host.Run(0.2f);
        Assert.Null(Find("Fireball(Clone)"));
        Assert.Equal(2, Count("FireballParticle(Clone)"));
        Assert.True(wall);
    }

    [Fact]
    public void MapHeightIsTheTopOfTheHighestBlockOverTheCell()
    {
        Map map = null;
        Host.Build(() =>
        {
            map = Scenes.Go("Map").AddComponent<Map>();
            Block("Hill", new Vector3(1, 2, 1), new Vector3(2, 2, 2)).transform.SetParent(map.transform);
            Block("Ground", Vector3.zero, new Vector3(4, 2, 4)).transform.SetParent(map.transform);
        });
        // The hill's top is 2 + 2 / 2 = 3 over cell (1, 1). Elsewhere on the ground the height is
        // 1, and off every block it is 0.
        Assert.Equal(3, map.GetMaxY(1, 1));
        Assert.Equal(1, map.GetMaxY(-1, -1));
        Assert.Equal(0, map.GetMaxY(10, 10));
    }

    [Fact]
    public void DebugKeysAndButtonsSimulateEndingsAndProgress()
    {
        Scenes.debug = true;
        Load(2);
        // In debug, F2 wins level 2 with a score of 1000; as the last of two levels, it offers no
        // next one.
        Host.PressKey(KeyCode.F2);
        Host.Run(3.1f);
        Assert.Equal("You won!", Text("Result"));
        Assert.Equal("1000", Text("Score"));
        // The last level offers no next one and unlocks nothing.
        Assert.Null(Find("Next level"));
        Assert.Equal(0, PlayerPrefs.GetInt("LevelStatus3"));
        // Escape in debug returns to the menu, where GUI buttons unlock an achievement, and the
        // one labelled 300/600 leaves CurrentLvl at 1.
        Host.PressKey(KeyCode.Escape);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Host.ClickGui("All shields");
        Assert.True(AchievementsManager.GetAchievementByID("All shields").Unlocked);
        Host.ClickGui("300/600");
        Assert.Equal(1, AchievementsManager.CurrentLvl);
    }

    [Fact]
    public void SavedAchievementListIsLoadedBack()
    {
        string file = Path.Combine(Application.dataPath, "Resources", "xml", "ach.xml");
        // The achievement file is restored in finally, so the deletion and the added entry do not
        // outlast the test.
        string original = File.ReadAllText(file);
        try
        {
            AchievementsManager.LoadAchievements();
            AchievementsManager.DeleteAchievement(AchievementsManager.GetAchievementByID("All shields"));
            AchievementsManager.AddAchievement();
            AchievementsManager.Save();
            AchievementsManager.LoadAchievements();
            // Nine achievements remain after one deletion and one new entry, and the new entry
            // loads back with its id and name.
            Assert.Equal(9, AchievementsManager.achs.Count);
            Assert.Null(AchievementsManager.GetAchievementByID("All shields"));
            Assert.Equal("name", AchievementsManager.GetAchievementByID("id").name);
        }
        finally
        {
            File.WriteAllText(file, original);
        }
    }
}
