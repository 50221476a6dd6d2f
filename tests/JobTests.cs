/*
 * Each test drives the example's scenes through the host's input and button clicks, then checks
 * the result on the HUD, in saved PlayerPrefs or among scene objects. Saved values are set before
 * Load because the scene reads them when it starts. The host is then run for a given number of
 * seconds so timed effects finish. Destroyed Unity objects compare as false, so Assert.False on a
 * spawned enemy or a fireball checks that it was removed.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One test a job of ../shared/JOBS.md, in its order, through the example's scenes and the host's input.
public class JobTests : GameTest
{
    [Fact]
    public void PlayLoadsTheFirstOfTwoLevels()
    {
        Load(0);
        Click("Play");
        // The load requested by the click takes effect on a later frame, so a short run comes
        // before the scene index is read.
        Host.Run(0.1f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(2, LevelsInfo.LevelsCount);
        // With no saved bonus the hero starts at 50 HP.
        Assert.Equal("50/50", Text("HP"));
    }

    [Fact]
    public void StickTurnsAndMovesTheHeroAtItsSpeed()
    {
        Load(1);
        var hero = Get<CharStat>().transform;
        // A full right stick for one second leaves the hero facing +x, and the animator's speed
        // reads 1 at full tilt.
        Host.SetAxis("Horizontal", 1);
        Host.Run(1);
        Assert.Equal(4.25f, hero.position.x, 2);
        Assert.Equal(1, hero.forward.x, 3);
        Assert.Equal(1, hero.GetComponentInChildren<Animator>().GetFloat("speed"));
    }

    [Fact]
    public void FireButtonsSetTheAttackAnimation()
    {
        Load(1);
        var animator = Get<CharStat>().GetComponentInChildren<Animator>();
        // Fire1 alone gives attack type 1. With Fire3 and Fire2 also held the type is 3, and
        // releasing Fire3 falls back to 2.
        Host.Hold("Fire1");
        Host.Run(0.1f);
        Assert.True(animator.GetBool("attack"));
        Assert.Equal(1, animator.GetInteger("attackType"));
        Host.Hold("Fire3");
        Host.Hold("Fire2");
        Host.Run(0.1f);
        Assert.Equal(3, animator.GetInteger("attackType"));
        Host.Release("Fire3");
        Host.Run(0.1f);
        Assert.Equal(2, animator.GetInteger("attackType"));
        Host.Release("Fire1");
        Host.Release("Fire2");
        Host.Run(0.1f);
        // The attack flag clears only once every fire button is up.
        Assert.False(animator.GetBool("attack"));
    }

    [Fact]
    public void PrimaryStrikeHitsEnemiesInReachOnly()
    {
        // Weapon level 1 rolls 1-3, plus 9 power: every roll kills a 10 HP enemy.
        PlayerPrefs.SetFloat("PPBonus", 9);
        Load(1);
        // The front enemy is 2 units ahead, within reach; the one 5 units behind survives the
        // strike.
        var front = Spawn(0, 2);
        var behind = Spawn(0, -5);
        Click("Primary");
        Assert.False(front);
        Assert.True(behind);
        // Level 1 needs five kills, shown as the denominator.
        Assert.Equal("Kill: 1/5", Text("Frags"));
        Assert.NotNull(Find("PrimaryParticle(Clone)"));
    }

    [Fact]
    public void LightningBoltTriplesTheLastRollAndCoolsDown()
    {
        // Rolls of 3-5 leave a 10 HP enemy alive; three times the same roll kills what is left.
        PlayerPrefs.SetFloat("PPBonus", 2);
        Load(1);
        Spawn(0, 2);
        // The first strike leaves the enemy at 5 to 7 HP. Tripling even the lowest roll, 3 × 3 =
        // 9, covers that.
        Click("Primary");
        Assert.Equal("Kill: 0/5", Text("Frags"));
        Click("Secondary");
        Assert.Equal("Kill: 1/5", Text("Frags"));
        // A second later the skill is still cooling down, shown by the Cooldown object. A click
        // now finds about one second left, and 2.1 more seconds end the cooldown.
        Host.Run(1);
        Assert.NotNull(Find("Cooldown"));
        Click("Secondary");
        Assert.InRange(Get<LightingBolt>().CurrentCD, 1, 1.1f);
        Host.Run(2.1f);
        Assert.Null(Find("Cooldown"));
    }

    [Fact]
    public void FireballFliesKillsAnEnemyAndVanishes()
    {
        Load(1);
        var enemy = Spawn(0, 5);
        Click("Ultimate");
        var fireball = Find("Fireball(Clone)");
        // The fireball leaves at 20 units per second along +z, so it crosses the 5 units to the
        // enemy well inside the half-second run.
        Assert.Equal(20, fireball.GetComponent<Rigidbody>().velocity.z, 3);
        Host.Run(0.5f);
        Assert.False(enemy);
        Assert.False(fireball);
        // The hit leaves a burst effect and counts as a kill.
        Assert.NotNull(Find("FireballParticle(Clone)"));
        Assert.Equal("Kill: 1/5", Text("Frags"));
    }

    [Fact]
    public void HealthButtonDrinksAPotionAndAFlaskAddsOne()
    {
        Load(1);
        // HP is set directly to 30 of 50. One press drinks a potion for 10 HP and drops the count
        // from 5 to 4.
        CharStat.currentPlayerHP = 30;
        Host.Hold("Health");
        Host.Run(0.1f);
        Host.Release("Health");
        Assert.Equal("40/50", Text("HP"));
        Assert.Equal("4", Text("Potions"));
        // Moving the hero with Program.Move picks up a flask, which gives back a potion; one
        // HealthFlask object still exists afterwards.
        Program.Move(1, 1, 1.5f);
        Assert.Equal("5", Text("Potions"));
        Assert.Equal(1, Count("HealthFlask"));
    }

    [Fact]
    public void HudShowsTheSavedStats()
    {
        // Each HP bonus point above the default of 1 adds 10 max HP: 50 + 10 × 2 = 70 here.
        PlayerPrefs.SetFloat("HPBonus", 3);
        PlayerPrefs.SetFloat("CurrentLevel", 2);
        PlayerPrefs.SetFloat("AP", 4);
        PlayerPrefs.SetFloat("CurrentXP", 50);
        PlayerPrefs.SetFloat("ToNextLevelXP", 200);
        Load(1);
        Assert.Equal("70/70", Text("HP"));
        Assert.Equal("50/200", Text("XP"));
        // The XP bar fills by current over needed XP: 50 / 200 = 0.25.
        Assert.Equal(0.25f, Find("XPBar").GetComponent<Image>().fillAmount);
        Assert.Equal("Ability Point: 4", Text("AbilityPoints"));
        Assert.Equal("3", Text("HPBonus"));
        Assert.Equal("1", Text("PowerBonus"));
        Assert.Equal("1", Text("SpeedBonus"));
        Assert.Equal("2 Level", Text("Level"));
        // The kill target grows with the level: level 2 needs 10 where level 1 needs 5.
        Assert.Equal("Kill: 0/10", Text("Frags"));
    }

    [Fact]
    public void AbilityButtonsSpendPointsAndSave()
    {
        // Three points buy one step of each stat. A fourth click with no points left changes
        // neither HP nor the saved bonus.
        PlayerPrefs.SetFloat("CurrentLevel", 2);
        PlayerPrefs.SetFloat("AP", 3);
        Load(1);
        Click("+HP");
        Click("+Power");
        Click("+Speed");
        Assert.Equal("60/60", Text("HP"));
        Assert.Equal("2", Text("PowerBonus"));
        // Raising the speed bonus from 1 to 2 brings PlayerSpeed to 4.5.
        Assert.Equal(4.5f, Get<CharStat>().PlayerSpeed);
        Assert.Equal("Ability Point: 0", Text("AbilityPoints"));
        // The checks use sums because each click moves one point from AP into a bonus: HPBonus
        // ends at 2 with AP at 0, and the power and speed bonuses end at 2 each.
        Assert.Equal(2, PlayerPrefs.GetFloat("HPBonus") + PlayerPrefs.GetFloat("AP"));
        Assert.Equal(4, PlayerPrefs.GetFloat("PPBonus") + PlayerPrefs.GetFloat("SPBonus"));
        Click("+HP");
        Assert.Equal("60/60", Text("HP"));
        Assert.Equal(2, PlayerPrefs.GetFloat("HPBonus"));
    }

    [Fact]
    public void KillsGiveXpAndALevelUpCarriesTheSurplus()
    {
        // 90 XP plus one kill passes the first level's requirement. The surplus of 30 stays as
        // current XP, and the next requirement is 200.
        PlayerPrefs.SetFloat("CurrentXP", 90);
        Load(1);
        // 100 damage kills the fresh 10 HP enemy outright.
        Spawn(0, 9).TakeDamage(100);
        Assert.Equal("30/200", Text("XP"));
        Assert.Equal("2 Level", Text("Level"));
        // The level up saves ability points and counts toward both level-up achievements.
        Assert.Equal(3, PlayerPrefs.GetFloat("AP"));
        Assert.True(AchievementsManager.GetAchievementByID("First level up").Unlocked);
        Assert.Equal(1, AchievementsManager.GetAchievementByID("5 level up").CurrentProgress);
    }

    [Fact]
    public void GeneratorSpawnsEnemiesOnTheMapUpToItsLimit()
    {
        // Armor 3 blocks 6, so the 60 damage still kills the 50 HP hero, since 60 - 6 = 54.
        PlayerPrefs.SetInt("ArmorLevel", 3);
        Load(1, true);
        Get<CharStat>().TakeDamage(60);
        Host.PressKey(KeyCode.Escape);
        // While the hero is down, time is stopped, so nine seconds spawn nothing.
        Host.Run(9);
        Assert.Empty(EnemyGenerator.enemies);
        Click("Video");
        // Continuing after the video restores time, and the generator then reaches its limit of
        // three within nine seconds.
        Click("Continue");
        Host.Run(9);
        Assert.Equal(3, EnemyGenerator.enemies.Count);
        Assert.All(EnemyGenerator.enemies, e => Assert.Equal(1, e.transform.position.y));
        // Spawned enemies stand at height 1 and start with 10 HP here.
        Assert.Equal(10, EnemyGenerator.enemies[0].GetComponent<AIAbility>().aiHPCurrent);
    }

    [Fact]
    public void EnemiesWalkUpShootFromAfarAndStrikeInReach()
    {
        Load(1);
        var hero = Get<CharStat>().transform;
        var far = Spawn(0, -9);
        // In just over a second the far enemy walks to within 8 units and fires a plasma bullet.
        Host.Run(1.05f);
        Assert.True(Vector3.Distance(far.transform.position, hero.position) < 8);
        Assert.NotNull(Find("PlasmaBullet(Clone)"));
        Host.Run(0.5f);
        // The bullet lands within half a second and costs the hero 2 to 4 HP. An enemy within
        // reach at z = 2 strikes in melee instead, and no bullet appears.
        Assert.Null(Find("PlasmaBullet(Clone)"));
        Assert.InRange(CharStat.currentPlayerHP, 46, 48);
        Object.Destroy(far.gameObject);
        Spawn(0, 2);
        Host.Run(1.05f);
        Assert.InRange(CharStat.currentPlayerHP, 42, 46);
        Assert.Null(Find("PlasmaBullet(Clone)"));
    }

    [Fact]
    public void SpawnerPutsEnemiesAtItsPointUpToItsMaximum()
    {
        EnemySpawner spawner = null;
        Host.Build(() =>
        {
            // A spawner built by hand, with one spawn point at (3, 0, 4), a Goblin prefab and a
            // cap of 2.
            spawner = Scenes.Go("Spawner").AddComponent<EnemySpawner>();
            spawner.spawnPoint1 = Scenes.Go("SpawnPoint").transform;
            spawner.spawnPoint1.position = new Vector3(3, 0, 4);
            spawner.enemyPrefab = Scenes.Go("Goblin");
            spawner.maxEnemy = 2;
            Host.Prefab(spawner.enemyPrefab);
        });
        Host.Run(0.1f);
        // Three calls against a cap of 2 leave two clones, each at the spawn point.
        spawner.Spawn();
        spawner.Spawn();
        spawner.Spawn();
        Assert.Equal(2, Count("Goblin(Clone)"));
        Assert.Equal(new Vector3(3, 0, 4), Find("Goblin(Clone)").transform.position);
    }

    [Fact]
    public void DeadEnemyCountsAFragPaysABonusAndLeaves()
    {
        // Enemy HP trails the saved HP bonus by 3: 5 + 5 * 3 = 20.
        PlayerPrefs.SetFloat("HPBonus", 6);
        PlayerPrefs.SetInt("ArmorLevel", 3);
        Load(1, true);
        // About two seconds let the generator place its first enemy.
        Host.Run(2.1f);
        var enemy = EnemyGenerator.enemies[0];
        // 19 of its 20 HP leaves the enemy alive and uncounted. The last point kills it, and one
        // frame later it is gone from the scene and from the generator's list.
        enemy.TakeDamage(19);
        Assert.Equal("Kill: 0/5", Text("Frags"));
        enemy.TakeDamage(1);
        Host.Run(1f / 60);
        Assert.False(enemy);
        Assert.Empty(EnemyGenerator.enemies);
        Assert.Equal("Kill: 1/5", Text("Frags"));
        // The kill pays a random bonus of 2, 3 or 4.
        Assert.Matches("Bonus \\+ [234]$", Text("Bonus"));
    }

    [Fact]
    public void FiveKillsWinSaveTheBonusAndUnlockTheNextLevel()
    {
        Load(1);
        // Five kills meet level 1's target. The bonus text is read before the result screen, which
        // appears after about three seconds.
        for (int i = 0; i < 5; i++)
            Spawn(0, 9).TakeDamage(100);
        string bonus = Text("Bonus");
        Host.Run(3.1f);
        Assert.Equal("You won!", Text("Result"));
        // The money saved equals the bonus shown, and level 2 is marked unlocked.
        Assert.Equal("Bonus + " + PlayerPrefs.GetFloat("Money"), bonus);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelStatus2"));
        Click("Next level");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void DeathOffersEachReplayOptionOnceThenLoses()
    {
        Load(1);
        var hero = Get<CharStat>();
        // 60 damage kills the 50 HP hero and stops time while the replay offer is shown.
        hero.TakeDamage(60);
        Assert.Equal(0, Time.timeScale);
        // Watching the video and continuing restores full HP and normal time.
        Click("Video");
        Click("Continue");
        Assert.Equal("50/50", Text("HP"));
        Assert.Equal(1, Time.timeScale);
        hero.TakeDamage(60);
        Host.Run(0.1f);
        // The video option is gone after its one use. The Facebook option comes next, and a third
        // death ends in a loss with no next level.
        Assert.Null(Find("Video"));
        Click("Facebook");
        Click("Continue");
        hero.TakeDamage(60);
        Host.Run(3.1f);
        Assert.Equal("You lose!", Text("Result"));
        Assert.Null(Find("Next level"));
    }

    [Fact]
    public void PlayerHealthEndsTheRoundAtZero()
    {
        Load(1);
        // A standalone PlayerHealth on a new object, with 20 max health and an Image as its bar.
        var health = new GameObject("Guard").AddComponent<PlayerHealth>();
        health.healthBar = health.gameObject.AddComponent<Image>();
        health.maxHealth = 20;
        Host.Run(0.1f);
        health.TakeDamage(5);
        Host.Run(0.1f);
        // Losing 5 of 20 leaves the bar at 15 / 20 = 0.75; the remaining 15 empties it and opens
        // the replay panel.
        Assert.Equal(0.75f, health.healthBar.fillAmount);
        health.TakeDamage(15);
        Host.Run(0.1f);
        Assert.NotNull(Find("ReplayRequestPanel"));
    }

    [Fact]
    public void EscapePausesAndThePauseMenuRestartsOrLeaves()
    {
        Load(1);
        // Escape toggles pause: the first press stops time and shows the pause panel, and a second
        // press resumes.
        Host.PressKey(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("PausePanel"));
        Host.PressKey(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        var hero = Get<CharStat>();
        Host.PressKey(KeyCode.Escape);
        // Restart reloads scene 1 with a new hero and time running; Menu goes back to scene 0.
        Click("Restart");
        Host.Run(0.1f);
        Assert.False(hero);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, Time.timeScale);
        Host.PressKey(KeyCode.Escape);
        Click("Menu");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void UnlockNotifiesAndTheProfileListsAchievementsWithAOneTimeReward()
    {
        Load(0);
        // Finishing All armors unlocks it, adds its 300 XP and shows its title in a notification
        // that is gone within three seconds.
        AchievementsManager.AddProgress("All armors", 1);
        Assert.Equal(300, AchievementsManager.CurrentXP);
        Assert.Equal("Iron skin", Find("Notification").GetComponentInChildren<Text>().text);
        Click("Achievements");
        var list = Find("AchievementList").transform;
        // Nine achievement rows are listed; locked rows are grey and the unlocked one, at index 6,
        // is gold.
        Assert.Equal(9, list.childCount);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f), list.GetChild(0).GetComponent<Image>().color);
        Assert.Equal(new Color(1, 0.8f, 0), list.GetChild(6).GetComponent<Image>().color);
        Assert.Equal("300 / 600", Text("PlayerXP"));
        var panel = list.GetChild(6).GetComponent<AchievementPanel>();
        // Setting the panel up again and clicking twice still pays the 100 gold reward only once.
        panel.Setup(panel.achievement);
        Click("+100G");
        Click("+100G");
        Assert.Equal("100G", Text("PlayerGold"));
        Assert.Equal(100, AchievementsManager.CurrentGold);
        Host.Run(3);
        Assert.Null(Find("Notification"));
    }

    [Fact]
    public void ShopBuysWhatTheMoneyCoversAndMarksItOwned()
    {
        // Money starts at 1000, and the level 2 weapon costs 100.
        PlayerPrefs.SetFloat("Money", 1000);
        Load(0);
        Click("Shop");
        Assert.Null(Find("TutorialPanel"));
        Click("Buy weapon");
        Assert.Equal("Money: 900", Text("Money"));
        Assert.NotNull(Find("Owned weapon 2"));
        // Switching to armors hides the weapon list. Three armor purchases own all armors, and two
        // more weapons bring money down to 100 with both levels at 3.
        Click("Armors");
        Assert.Null(Find("weapons"));
        Click("Buy armor");
        Click("Buy armor");
        Click("Buy armor");
        Assert.True(AchievementsManager.GetAchievementByID("All armors").Unlocked);
        Click("Weapons");
        Click("Buy weapon");
        Click("Buy weapon");
        Assert.Equal("Money: 100", Text("Money"));
        Assert.Equal(3, PlayerPrefs.GetInt("WeaponLevel"));
        Assert.Equal(3, PlayerPrefs.GetInt("ArmorLevel"));
        // The tutorial panel is hidden while the shop is open and comes back after leaving it.
        Click("Back");
        Assert.NotNull(Find("TutorialPanel"));
    }

    [Fact]
    public void ClearSaveAsksFirst()
    {
        PlayerPrefs.SetFloat("Money", 5);
        Load(0);
        Click("Clear save");
        // No closes the warning and keeps the save; Yes wipes it.
        Click("No");
        Assert.Null(Find("DeleteWarning"));
        Assert.Equal(5, PlayerPrefs.GetFloat("Money"));
        Click("Clear save");
        Click("Yes");
        Assert.Equal(0, PlayerPrefs.GetFloat("Money"));
    }

    [Fact]
    public void ExitDialogAsksThenQuitsAfterTheInterstitial()
    {
        Load(0);
        // Escape on the menu opens the exit question; No closes it without quitting.
        Host.PressKey(KeyCode.Escape);
        Assert.Equal("Are you sure?", Find("Question").GetComponent<MLabel>().text);
        Click("No");
        Assert.Null(Find("ExitDialog"));
        Assert.False(Host.Quit);
        Host.PressKey(KeyCode.Escape);
        Host.PressKey(KeyCode.Escape);
        // Yes shows the exit interstitial before quitting.
        Click("Yes");
        Assert.True(AdsManager.Instance.exitAds);
        Assert.True(Host.Quit);
    }

    [Fact]
    public void BackgroundCoversTheViewScrollsAndLoops()
    {
        // A hand-built scene: a 2:1 main camera, a player moving left at 4 units per second, and a
        // looping layer of three 8 × 5 sprites.
        var parts = new Transform[3];
        Host.Build(() =>
        {
            var camera = Scenes.Go("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>().aspect = 2;
            Scenes.Go("BackCamera").AddComponent<Camera>().aspect = 2;
            Scenes.Go("MApplication").AddComponent<MApplication>();
            var player = Scenes.Go("Player");
            player.tag = "Player";
            player.AddComponent<Rigidbody2D>().velocity = new Vector2(-4, 0);
            var layer = Scenes.Go("Background");
            var scrolling = layer.AddComponent<ScrollingScript>();
            scrolling.isLooping = true;
            scrolling.direction = new Vector2(-1, 0);
            for (int i = 0; i < 3; i++)
            {
                var part = Scenes.Go("Part" + i, layer);
                part.transform.position = new Vector3(i, 0, 0);
                part.AddComponent<SpriteRenderer>().size = new Vector3(8, 5, 1);
                part.AddComponent<MSprite>();
                parts[i] = part.transform;
            }
        });
        Host.Run(1f / 60);
        // A 20 x 10 view over 8 x 5 sprites scales them by the larger ratio, 2.5, so each part is 20 wide.
        Assert.Equal(2.5f, parts[2].localScale.x);
        Assert.Equal(20, parts[1].position.x - parts[0].position.x, 3);
        // In one frame the first part moves with the player, by -4 / 60.
        Assert.Equal(-4f / 60, parts[0].position.x, 3);
        // Six seconds move the layer 24 units, more than one part's width of 20, so the first part
        // has been placed 20 beyond the last.
        Host.Run(6);
        Assert.Equal(parts[2].position.x + 20, parts[0].position.x, 3);
    }

    [Fact]
    public void WaitingPanelShowsUntilTheHeroStopsMoving()
    {
        // Loaded directly through the host. Holding the vertical axis keeps the hero moving and
        // the waiting panel up, and 0.3 seconds after release the panel is gone.
        Host.LoadScene(1);
        Host.SetAxis("Vertical", 1);
        Host.Run(0.5f);
        Assert.NotNull(Find("WaitingPanel"));
        Host.SetAxis("Vertical", 0);
        Host.Run(0.3f);
        Assert.Null(Find("WaitingPanel"));
    }

    [Fact]
    public void TimerRemovesItsObjectCollisionExplodesAndFlaskSpins()
    {
        GameObject timed = null, rock = null, flask = null;
        Host.Build(() =>
        {
            timed = Scenes.Go("Timed");
            var timer = timed.AddComponent<Destroy>();
            // The timer removes its object after one second: it is still there at 0.9 and gone by
            // 1.1.
            timer.DestroyDown = 1;
            timer.destroyable = true;
            Scenes.Go("Wall").AddComponent<BoxCollider>().transform.position = new Vector3(0, 0, 3);
            rock = Scenes.Go("Rock");
            // The rock moves at 5 units per second toward the wall at z = 3 and reaches it within
            // 0.9 seconds, where it is destroyed and leaves one explosion.
            rock.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);
            rock.AddComponent<BoxCollider>();
            rock.AddComponent<EnterCollision>().explosion = Scenes.Go("Explosion");
            Host.Prefab(rock.GetComponent<EnterCollision>().explosion);
            flask = Scenes.Go("Flask");
            flask.AddComponent<HealthFlask>();
        });
        Host.Run(0.9f);
        Assert.True(timed);
        Assert.False(rock);
        Assert.Equal(1, Count("Explosion(Clone)"));
        // A rotation quaternion with w below 0.99 has turned away from identity, so the flask has
        // spun.
        Assert.True(flask.transform.rotation.w < 0.99f);
        Host.Run(0.2f);
        Assert.False(timed);
    }
}
