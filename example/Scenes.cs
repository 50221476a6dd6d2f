// The scenes of the build settings, built in code as the Unity editor keeps them in scene files.
// Art and sound are blank placeholders: a renderer with a size, an audio clip with a name.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Copied into AchievementsUI and GameMenu while each scene is built, so it must be set before
    /// Register and LoadScene, as Main does.
    /// </summary>
    public static bool debug;

    // Build settings: scene 0 is the menu, scenes 1 and 2 are levels built the same way.
    public static void Register() => Host.SetScenes(Menu, Level, Level);

    public static GameObject Go(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // Passing false keeps the new object's local transform. A null parent leaves it at the
        // root.
        go.transform.SetParent(parent?.transform, false);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Go(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// The object is named after its label and also gets a "Label" child Text with the same text,
    /// so Program.Click can match either. A null action leaves the button with no listener.
    /// </summary>
    static GameObject Button(string label, GameObject parent, UnityAction action, bool active = true)
    {
        var go = Go(label, parent, active);
        var button = go.AddComponent<Button>();
        if (action != null)
            button.onClick.AddListener(action);
        Label("Label", go, label);
        return go;
    }

    /// <summary>
    /// Only a label and an MButton are added. Its onClick is left unset here, and clicks reach it
    /// as the OnMouseUpAsButton message.
    /// </summary>
    static MButton MenuButton(string label, GameObject parent)
    {
        var go = Go(label, parent);
        Go("Label", go).AddComponent<MLabel>().text = label;
        return go.AddComponent<MButton>();
    }

    /// <summary>
    /// Children are inactive and numbered from zero; for example, Set("Armor", hero, 4) gives
    /// Armor0 to Armor3.
    /// </summary>
    static GameObject[] Set(string name, GameObject parent, int count)
    {
        var items = new GameObject[count];
        for (int i = 0; i < count; i++)
            items[i] = Go(name + i, parent, false);
        return items;
    }

    static GameObject Prefab(GameObject go)
    {
        // Removes the whole tree from the scene's objects, so Show, Click and the scene's start-up
        // never see it. The same object is returned for chaining.
        Host.Prefab(go);
        return go;
    }

    static void Common()
    {
        var camera = Go("Main Camera");
        // The MainCamera tag lets Camera.main find this camera, which MApplication.worldViewArea
        // relies on.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Go("MApplication").AddComponent<MApplication>();
        Go("AdsManager").AddComponent<AdsManager>();
        Go("AppUsers").AddComponent<AppUsers>();
        var root = Go("AchievementsUI");
        var achievements = root.AddComponent<AchievementsUI>();
        achievements.debug = debug;
        // The notification panel gets no reward button. Both profile windows start inactive.
        achievements.notification = AchievementPanel("Notification", root, false);
        achievements.profileWindowHorizontal = ProfileWindow("ProfileWindowHorizontal", root);
        achievements.profileWindowVertical = ProfileWindow("ProfileWindowVertical", root);
    }

    static AchievementPanel AchievementPanel(string name, GameObject parent, bool reward)
    {
        var go = Go(name, parent);
        go.AddComponent<Image>();
        var panel = go.AddComponent<AchievementPanel>();
        panel.nameField = Label("Name", go);
        panel.descriptionField = Label("Description", go);
        panel.lockedColor = new Color(0.5f, 0.5f, 0.5f);
        panel.unlockedColor = new Color(1, 0.8f, 0);
        // The Reward button is made with no listener.
        if (reward)
            panel.rewardButton = Button("Reward", go, null).GetComponent<Button>();
        return panel;
    }

    static ProfileWindow ProfileWindow(string name, GameObject parent)
    {
        var go = Go(name, parent, false);
        var window = go.AddComponent<ProfileWindow>();
        window.playerLvlField = Label("PlayerLevel", go);
        window.playerXPField = Label("PlayerXP", go);
        window.playerGoldField = Label("PlayerGold", go);
        window.achievementsContainer = Go("AchievementList", go);
        // Each window gets its own panel prefab. It is built at the root and then removed from the
        // scene, so it exists only as a template and is never listed as a scene object.
        window.achievementPrefab = Prefab(AchievementPanel("AchievementPanel", null, true).gameObject).GetComponent<AchievementPanel>();
        return window;
    }

    // GameMenu with its panels; the pause panel and the game and user panels differ per scene.
    static GameMenu GameMenu(GameObject canvas, GameObject gamePanel, GameObject userPanel, System.Func<GameMenu, GameObject> pausePanel)
    {
        var menu = Go("GameMenu", canvas).AddComponent<GameMenu>();
        menu.debug = debug;
        menu.addReplaysAmount = 2;
        menu.gamePanel = gamePanel;
        menu.userPanel = userPanel;
        // The pause panel is built last, through the callback, so its buttons can bind to this
        // menu's handlers.
        menu.pausePanel = pausePanel(menu);
        // The loading, end, replay request and replay done panels all start inactive.
        menu.loadingPanel = Go("LoadingPanel", canvas, false);
        var end = menu.endPanel = Go("EndPanel", canvas, false);
        var final = end.AddComponent<FinalInfo>();
        // FinalInfo and GameMenu share the same Result label.
        final.finalLabel = menu.finalLabel = Label("Result", end);
        final.scoresLabel = Label("Score", Go("ScoreRow", end));
        final.nextLevelButton = Button("Next level", end, menu.OnNextLevel);
        Button("Restart", end, menu.OnRestart);
        Button("Menu", end, menu.OnMenu);
        var request = menu.replayRequestPanel = Go("ReplayRequestPanel", canvas, false);
        menu.FacebookLoginButton = Button("Facebook", request, menu.FBButton_OnClick);
        menu.RewardedVideoButton = Button("Video", request, menu.RVButton_OnClick);
        // The end panel and the request panel each have a Restart and a Menu button. Only the
        // active one can be matched by Click.
        Button("Restart", request, menu.OnRestart);
        Button("Menu", request, menu.OnMenu);
        menu.replayDonePanel = Go("ReplayDonePanel", canvas, false);
        Button("Continue", menu.replayDonePanel, menu.OnBack);
        return menu;
    }

    public static void Menu()
    {
        Common();
        var canvas = Go("Canvas");
        var main = Go("MainMenu", canvas);
        var tutorial = Go("TutorialPanel", canvas);
        Label("Tutorial", tutorial, "Move with the stick, attack with Fire1-3, drink potions with Health.");
        // ShopPanel lives on "Shop", which stays active, while the panel it switches, "ShopPanel",
        // starts hidden.
        var shopPanel = Go("Shop", canvas).AddComponent<ShopPanel>();
        var shop = shopPanel.shopPanel = Go("ShopPanel", canvas, false);
        shopPanel.tutorialPanel = tutorial;
        var controller = shop.AddComponent<ShopController>();
        controller.textMoney = Label("Money", shop);
        Button("Weapons", shop, shopPanel.UseWeaponPanel);
        Button("Armors", shop, shopPanel.UseArmorPanel);
        Button("Helmets", shop, shopPanel.UseHelmetsPanel);
        Button("Shields", shop, shopPanel.UseShieldsPanel);
        Button("Back", shop, shopPanel.ShopExit);
        // There are six weapons and four armors, helmets and shields. The out arguments fill the
        // controller's buy and owned-mark arrays directly.
        shopPanel.weaponsPanel = Items("weapon", shop, 6, controller.BuyWeapon, out controller.buttonBuy, out controller.buttonBuyOk);
        shopPanel.armorsPanel = Items("armor", shop, 4, controller.BuyArmor, out controller.buttonABuy, out controller.buttonABuyOk);
        shopPanel.helmetsPanel = Items("helmet", shop, 4, controller.BuyHelmet, out controller.buttonHBuy, out controller.buttonHBuyOk);
        shopPanel.shieldsPanel = Items("shield", shop, 4, controller.BuyShield, out controller.buttonSBuy, out controller.buttonSBuyOk);
        // Only the weapons list is left active, so it is the list shown when the shop first opens.
        shopPanel.armorsPanel.SetActive(false);
        shopPanel.helmetsPanel.SetActive(false);
        shopPanel.shieldsPanel.SetActive(false);
        var clearSave = Go("ClearSave", canvas).AddComponent<ClearSave>();
        clearSave.deleteWarning = Go("DeleteWarning", canvas, false);
        Label("Question", clearSave.deleteWarning, "Delete the saved game?");
        Button("Yes", clearSave.deleteWarning, clearSave.UseYesDelete);
        Button("No", clearSave.deleteWarning, clearSave.UseNoDelete);
        // In the menu scene the main menu acts as the game panel, and the user panel is an empty
        // object.
        GameMenu(canvas, main, Go("UserPanel", canvas), menu =>
        {
            Button("Play", main, menu.OnNextLevel);
            Button("Shop", main, shopPanel.ShopEnter);
            Button("Achievements", main, menu.AchievementsButton);
            Button("Clear save", main, clearSave.UseDeleteSave);
            // The exit dialog starts hidden and uses MButtons and MLabels in place of UI
            // components.
            var dialog = Go("ExitDialog", canvas, false);
            var exit = dialog.AddComponent<MExit>();
            exit.text = Go("Question", dialog).AddComponent<MLabel>();
            exit.accessBtn = MenuButton("Yes", dialog);
            exit.cancelBtn = MenuButton("No", dialog);
            exit.back = Go("Back", dialog);
            // The SpriteRenderer goes on before MSprite, whose Awake looks it up.
            exit.back.AddComponent<SpriteRenderer>();
            exit.back.AddComponent<MSprite>();
            return dialog;
        });
    }

    // buttonBuy[i] buys the item after level i; buttonBuyOk[i + 1], that item's owned mark, lies over it.
    static GameObject Items(string item, GameObject shop, int count, UnityAction buy, out GameObject[] buttonBuy, out GameObject[] buttonBuyOk)
    {
        // The panel is named with an added "s", for example "weapons".
        var panel = Go(item + "s", shop);
        buttonBuy = new GameObject[count];
        buttonBuyOk = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Every buy button in a list starts hidden and carries the same label, so "click Buy
            // weapon" reaches the first active, uncovered one.
            buttonBuy[i] = Button("Buy " + item, panel, buy, false);
            // Mark 0 goes under the panel, and each later mark goes under the previous buy button.
            // With count 4, Buy armor 0 holds Owned armor 1 and Buy armor 2 holds Owned armor 3,
            // while Buy armor 3 holds none.
            buttonBuyOk[i] = Go("Owned " + item + " " + i, i == 0 ? panel : buttonBuy[i - 1], false);
            // The Image is what makes Covered treat an active mark as lying over its button.
            buttonBuyOk[i].AddComponent<Image>();
        }
        return panel;
    }

    public static void Level()
    {
        Common();
        var sound = Go("SoundPlayer");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundPlayer>();
        var map = Go("Map").AddComponent<Map>();
        // Nine blocks 10 units wide, centred at multiples of 10, cover x and z from -15 to 15.
        // Each is 1 unit tall at y -0.5, so its top is at y 0.
        for (int x = -1; x <= 1; x++)
            for (int z = -1; z <= 1; z++)
            {
                var block = Go("Block", map.gameObject);
                block.layer = 10;
                block.transform.position = new Vector3(x * 10, -0.5f, z * 10);
                block.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
            }
        // The hero comes before the HUD, so CharStat starts before HealthPotion reads max HP.
        var hero = Hero();
        var skills = hero.GetComponent<SkillsController>();
        var canvas = Go("Canvas");
        var hud = Go("HUD", canvas);
        var user = Go("AbilityPanel", canvas);
        // Six hidden weapon icons are made in the HUD.
        hero.GetComponentInChildren<Weapons>().buttonWeapons = Set("WeaponIcon", hud, 6);
        // The waiting panel starts active, unlike the menu panels.
        var waiting = hero.GetComponent<PreparingMap>().waitingPanel = Go("WaitingPanel", canvas);
        Label("Waiting", waiting, "Preparing the map...");

        var ui = hud.AddComponent<InterfaceController>();
        ui.imageHPBar = Go("HPBar", hud).AddComponent<Image>();
        ui.textHP = Label("HP", hud);
        ui.imageXPBar = Go("XPBar", hud).AddComponent<Image>();
        ui.textXP = Label("XP", hud);
        ui.textLevel = Label("Level", hud);
        ui.textAP = Label("AbilityPoints", user);
        ui.textAHP = Label("HPBonus", user);
        ui.textAPP = Label("PowerBonus", user);
        ui.textASP = Label("SpeedBonus", user);
        // The ability buttons sit on the AbilityPanel, which GameMenu treats as the user panel.
        Button("+HP", user, ui.OnHealth);
        Button("+Power", user, ui.OnPower);
        Button("+Speed", user, ui.OnSpeed);
        // Primary gets no cooldown overlay. Secondary and Ultimate get 3 s and 5 s cooldowns
        // through LightingBolt and Fireball, both components on the HUD.
        Button("Primary", hud, skills.PrimarySkill);
        ui.button_SecondSkillCD = SkillButton(Button("Secondary", hud, skills.SecondarySkill), hud.AddComponent<LightingBolt>(), 3);
        ui.button_UltimateSkillCD = SkillButton(Button("Ultimate", hud, skills.UltimateSkill), hud.AddComponent<Fireball>(), 5);
        Button("Health", hud, skills.HealthSkill);
        hud.AddComponent<MagicMissile>();
        var potion = hud.AddComponent<HealthPotion>();
        potion.playerCharacter = hero;
        potion.usedText = Label("Potions", hud);
        var youWin = hud.AddComponent<YouWin>();
        youWin.fragText = Label("Frags", hud);
        youWin.moneyText = Label("Bonus", hud);

        GameMenu(canvas, hud, user, menu =>
        {
            var pause = Go("PausePanel", canvas, false);
            Button("Resume", pause, menu.OnBack);
            Button("Restart", pause, menu.OnRestart);
            Button("Menu", pause, menu.OnMenu);
            Button("Achievements", pause, menu.AchievementsButton);
            return pause;
        });

        // The generator's fields are a 2 s spawnDelay, spawn distances from 3 to 6, at most 3
        // enemies and one enemy prefab.
        var generator = Go("EnemyGenerator").AddComponent<EnemyGenerator>();
        generator.generate = true;
        generator.spawnDelay = 2;
        generator.minSpawnDistance = 3;
        generator.maxSpawnDistance = 6;
        generator.maxEnemiesCount = 3;
        generator.enemiesPrefabs = new[] { Enemy() };

        // Both flasks share one particle prefab.
        var particle = Prefab(Go("Particle"));
        foreach (var position in new[] { new Vector3(4, 1, 4), new Vector3(-4, 1, -4) })
        {
            // The two flasks are trigger spheres at (4, 1, 4) and (-4, 1, -4).
            var flask = Go("HealthFlask");
            flask.transform.position = position;
            flask.AddComponent<SphereCollider>().isTrigger = true;
            flask.AddComponent<HealthFlask>().particlePrefab = particle;
        }
    }

    static GameObject SkillButton(GameObject button, SkillCD skill, float cooldown)
    {
        // Sets the skill's cooldown. The Cooldown child Image makes Covered skip the button
        // whenever that child is active.
        skill.maxCD = cooldown;
        var overlay = button.AddComponent<SkillButton>();
        overlay.skill = skill;
        overlay.CDImage = Go("Cooldown", button).AddComponent<Image>();
        return button;
    }

    static GameObject Hero()
    {
        var hero = Go("Player");
        // AICharacter finds the hero through this tag in its Awake.
        hero.tag = "Player";
        hero.layer = 8;
        hero.transform.position = new Vector3(0, 1, 0);
        hero.AddComponent<Rigidbody>();
        hero.AddComponent<BoxCollider>();
        // Four hidden armor meshes are made.
        hero.AddComponent<CharStat>().meshArmors = Set("Armor", hero, 4);
        hero.AddComponent<Abilitys>();
        hero.AddComponent<Experience>().givedXP = 40;
        hero.AddComponent<MovePlayer>();
        hero.AddComponent<CharController>();
        hero.AddComponent<SkillsController>();
        hero.AddComponent<PreparingMap>();
        var model = Go("Model", hero);
        model.AddComponent<Animator>();
        var weapons = Go("Weapons", model).AddComponent<Weapons>();
        // Weapons sits 0.9 ahead of the model and its damage point 1 further on, 1.9 in front in
        // model space.
        weapons.transform.localPosition = new Vector3(0, 0, 0.9f);
        weapons.damagePoint = Go("DamagePoint", weapons.gameObject).transform;
        weapons.damagePoint.localPosition = new Vector3(0, 0, 1);
        weapons.damageRadius = 1.5f;
        weapons.damageMask = 9;
        weapons.meshWeapons = Set("Weapon", model, 6);
        weapons.particlePrimaryPrefab = Prefab(Go("PrimaryParticle"));
        weapons.particleSecondPrefab = Prefab(Go("SecondParticle"));
        weapons.primarySkillSound = new AudioClip { name = "primary" };
        weapons.secondarySkillSound = new AudioClip { name = "secondary" };
        weapons.ultimateSkillSound = new AudioClip { name = "ultimate" };
        // The fireball has a 0.3 radius and lives 5 s.
        weapons.PrefabFireball = Bullet<FireballBullet>("Fireball", 0.3f, 5);
        weapons.PrefabFireball.GetComponent<FireballBullet>().particlePrefab = Prefab(Go("FireballParticle"));
        return hero;
    }

    // A flying prefab: a trigger sphere that its rigidbody moves, gone after its lifetime.
    static Rigidbody Bullet<T>(string name, float radius, float lifetime) where T : Component, new()
    {
        var bullet = Go(name);
        bullet.AddComponent<T>();
        var sphere = bullet.AddComponent<SphereCollider>();
        sphere.isTrigger = true;
        sphere.radius = radius;
        var destroy = bullet.AddComponent<Destroy>();
        destroy.DestroyDown = lifetime;
        destroy.destroyable = true;
        // The Rigidbody is added after the tree has become a prefab and is what gets returned,
        // matching fields typed as Rigidbody.
        return Prefab(bullet).AddComponent<Rigidbody>();
    }

    static GameObject Enemy()
    {
        var enemy = Go("Enemy");
        enemy.layer = 9;
        enemy.AddComponent<BoxCollider>();
        enemy.AddComponent<AIAbility>();
        enemy.AddComponent<AICharacter>();
        // Every enemy uses this one prefab: a 1.5 move speed, with a melee weapon on a 1 s
        // attackDelay.
        enemy.AddComponent<GoblinMove>().goblinMoveSpeed = 1.5f;
        var model = Go("Model", enemy);
        model.AddComponent<Animator>();
        var weapon = Go("MeleeWeapon", model).AddComponent<MeleeWeapon>();
        weapon.transform.localPosition = new Vector3(0, 0, 0.8f);
        weapon.damagePoint = Go("DamagePoint", weapon.gameObject).transform;
        weapon.damagePoint.localPosition = new Vector3(0, 0, 0.5f);
        weapon.damageRadius = 1.5f;
        weapon.damageMask = 8;
        // AICharacter's Update compares its timer with this, acting once a second. It strikes when
        // the hero is within damageRadius 1.5 of the damage point and fires a plasma bullet
        // otherwise.
        weapon.attackDelay = 1;
        weapon.meshAIWeapons = Set("Weapon", model, 6);
        weapon.soundPlasmagunShot = new AudioClip { name = "plasma" };
        // The plasma bullet has a 0.2 radius and lives 3 s.
        weapon.prefabPlasmagunBullet = Bullet<AIPlasmaBullet>("PlasmaBullet", 0.2f, 3);
        return Prefab(enemy);
    }
}
