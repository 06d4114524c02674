// The two scenes of the build (0 = main menu, 1 = level), made with plain code from what the
// scripts' fields and Find calls name, as the editor's scene files would hold them.
using UnityEngine;
using UnityEngine.UIElements;
using UnityEngine.Video;

/// <summary>
/// Engine.Build runs a builder after destroying the old scene's objects and calls Awake only after
/// the builder returns. So every field set here is already in place when the scripts' Awake and
/// Start run.
/// </summary>
public static class Scenes
{
    /// <summary>The level's player; null, or destroyed, outside the level.</summary>
    public static GameObject player;

    public static void MainMenu()
    {
        var menu = Document("MainMenu", "UI/MainMenu.uxml");
        var loadingScreen = Document("LoadingScreen", "UI/LoadingScreen.uxml");
        // Engine.Awaken skips inactive objects, so the loading screen's behaviours get no Awake
        // until it is activated.
        loadingScreen.SetActive(false);
        var ui = Make("UIMainMenu").AddComponent<UIMainMenu>();
        (ui.mainMenu, ui.loadingScreen) = (menu, loadingScreen);
    }

    /// <summary>
    /// Objects are made first and the scripts' fields are wired at the end, because many fields
    /// point at objects made further down, such as the player's camera.
    /// </summary>
    public static void Level()
    {
        // "- World -" first, so that GameObject.Find meets its items before the library's slot gems.
        var world = Make("- World -");
        var collectables = Make("Collectables", world);
        // The Rigidbody is on the pivot, and the 0.3 m box collider is on the child "Pickel" at
        // the pivot's origin.
        Item("PickelPivot", "Pickel", collectables, -1.5f, 0.15f, 3).transform.Find("Pickel").gameObject.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
        // Coals 1, 4 and 6 lie on the floor at x 6. Numbers 2, 3 and 5 go on the raised row below,
        // so the numbering alternates between the two places.
        foreach (var (number, z) in new[] { (1, 2f), (4, 0.5f), (6, -1f) }) Coal(number, collectables, 6, 0.15f, z);
        var placeables = Make("Placeables", world);
        var gemPivots = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The gems stand at x -4.5, -3 and -1.5, at height 1 and z 7.5.
            gemPivots[i] = Item("EdelsteinPivot" + (i + 1), "Edelstein" + (i + 1), placeables, -4.5f + 1.5f * i, 1, 7.5f);
            // Kinematic, so physics does not move the gems until something clears isKinematic.
            gemPivots[i].GetComponent<Rigidbody>().isKinematic = true;
            gemPivots[i].transform.Find("Edelstein" + (i + 1)).gameObject.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
        }
        // The shelf coals take x 1.5, 3 and 4.5 in the same row as the gems, leaving x 0 empty.
        foreach (var (number, x) in new[] { (2, 1.5f), (3, 3f), (5, 4.5f) }) Coal(number, placeables, x, 1, 7.5f).GetComponent<Rigidbody>().isKinematic = true;
        var slots = new GameObject[3];
        // The slots sit at x -1.5, 0 and 1.5 at z -5. These are the same places as the library's
        // hidden Edelstein1–3, so each gem appears inside its slot.
        for (int i = 0; i < 3; i++) slots[i] = Trigger("EdelsteinSlot" + (i + 1), placeables, -1.5f + 1.5f * i, 1, -5);
        Trigger("LoreTrigger", placeables, 6, 1, -5);
        var map = Make("Map", world);
        // A 1 m thick floor centred at y -0.5 puts its top at y 0, 40 m square.
        Box(Make("Floor", Make("Ground", map), 0, -0.5f, 0), 40, 1, 40);
        // The rock wall is 16 wide and 3 high at z 8, just behind the row at z 7.5.
        Box(Make("Fels", Make("Obstacles", map), 0, 1.5f, 8), 16, 3, 1);
        var chest = Make("Truhe", Make("Interactionables", world), -7, 0.5f, 0);
        Box(chest, 1, 1, 1);
        chest.AddComponent<Animator>();

        var gameStateObject = Make("GameState");
        var gameState = gameStateObject.AddComponent<GameState>();
        var inventoryObject = Make("Inventory");
        var inventory = inventoryObject.AddComponent<Inventory>();
        var animationObject = Make("AnimationController");
        var animation = animationObject.AddComponent<AnimationController>();
        var audioObject = Make("AudioController");
        var audio = audioObject.AddComponent<AudioController>();
        // This field takes the AnimationController's GameObject, not the component.
        audio.animationController = animationObject;
        // Each sound gets its own child object named after it, and that name is what AudioSource
        // reports as "… plays".
        audio.stepsSound = Sound("StepsSound", audioObject);
        audio.pickUpSound = Sound("PickUpSound", audioObject);
        audio.placeGemSound = Sound("PlaceGemSound", audioObject);
        audio.fallingStoneSound = Sound("FallingStoneSound", audioObject);
        audio.generatorSound = Sound("GeneratorSound", audioObject);
        audio.spitzhackeSound = Sound("SpitzhackeSound", audioObject);

        var overlay = Document("InventoryOverlay", "UI/InventoryOverlay.uxml");
        overlay.AddComponent<InventoryOverlay>();
        // The overlay's InventoryOverlay is added now but gets Awake only once the object is
        // activated.
        overlay.SetActive(false);
        var keyInstructions = Document("KeyInstructions", "UI/KeyInstructions.uxml");
        keyInstructions.AddComponent<KeyInstructions>();
        var help = Make("Help");
        help.SetActive(false);

        var videoObject = Make("VideoController");
        var video = videoObject.AddComponent<VideoController>();
        (video.videoCanvas, video.blackScreen, video.gameState, video.inventoryOverlay) = (Make("VideoCanvas"), Make("BlackScreen"), gameStateObject, overlay);
        video.videoCanvas.SetActive(false);
        (video.video1, video.video2, video.video3, video.video4) = (Video(1, videoObject), Video(2, videoObject), Video(3, videoObject), Video(4, videoObject));
        video.video5 = Video(5, videoObject);
        (video.video5.isLooping, video.video5.length) = (false, 2);

        var library = Make("ObjectLibrary").AddComponent<ObjectLibrary>();
        library.Edelstein1 = Make("Edelstein1", library.gameObject, -1.5f, 1, -5);
        library.Edelstein2 = Make("Edelstein2", library.gameObject, 0, 1, -5);
        library.Edelstein3 = Make("Edelstein3", library.gameObject, 1.5f, 1, -5);
        // The library gems start inactive, and their Awake is deferred the same way.
        foreach (var gem in new[] { library.Edelstein1, library.Edelstein2, library.Edelstein3 }) gem.SetActive(false);

        // The gate is a 4 × 3 × 0.5 box at z -6.5, just behind the slots at z -5.
        Box(Make("MagischesTor", null, 0, 1.5f, -6.5f), 4, 3, 0.5f).gameObject.AddComponent<Animator>();
        Make("Seil", null, 7.5f, 2, -5).AddComponent<Animator>();
        var lore = Make("Lore", null, 7.5f, 0.5f, -5);
        Box(lore, 1, 1, 1.5f);
        // When PullLore turns true, the Animator calls StartStoneFall 3 s later on the Lore's
        // scripts. That is the AnimationEventHandler added below.
        lore.AddComponent<Animator>().BindClip("PullLore", 3, (3, "StartStoneFall"));
        var mainRoom = Make("MainRoom", null, 0, 6, 0);
        // When PlayStone turns true, FallingStoneSound is called at 1 s and AfterStoneFall at 3 s,
        // both on MainRoom's AnimationEventHandler.
        mainRoom.AddComponent<Animator>().BindClip("PlayStone", 3, (1, "FallingStoneSound"), (3, "AfterStoneFall"));
        var sceneCamera = Make("Scene Camera", null, 0, 4, -12);
        sceneCamera.AddComponent<Camera>();
        sceneCamera.transform.localRotation = Quaternion.Euler(10, 0, 0);
        // The scene camera starts inactive.
        sceneCamera.SetActive(false);

        player = Make("Player", null, 0, 1, 0);
        player.layer = 2;
        player.AddComponent<Rigidbody>().mass = 4;
        // A 2 m tall capsule centred at y 1 puts the player's bottom at y 0, on the floor's top.
        Box<CapsuleCollider>(player, 0.6f, 2, 0.6f);
        var tibu = Make("Tibu", player, 0, -1, 0);
        tibu.AddComponent<Animator>();
        // InteractionCheck is 1 m ahead of the player's centre, and Inventory, SelectorRayObject
        // and Interactionables share it.
        var interactionCheck = Make("InteractionCheck", player, 0, 0, 1).transform;
        var cameraObject = Make("Main Camera", player, 0, 1, -2.5f);
        var movement = player.AddComponent<PlayerMovement>();
        (movement.playerObject, movement.movingCamera, movement.gameState) = (player, cameraObject, gameStateObject);
        (movement.groundCheck, movement.groundLayer) = (Make("GroundCheck", player, 0, -1, 0).transform, 1 << 6);
        (movement.withFriction, movement.withoutFriction) = (new PhysicMaterial { name = "Friction" }, new PhysicMaterial { name = "NoFriction" });
        var mouseView = cameraObject.AddComponent<MouseView>();
        (mouseView.cameraView, mouseView.playerObject) = (cameraObject, player);
        var selector = cameraObject.AddComponent<SelectorRayObject>();
        (selector.cameraView, selector.rayCastTarget, selector.interactionCheck, selector.gameState) = (cameraObject.AddComponent<Camera>(), cameraObject, interactionCheck, gameStateObject);

        // This root object is a second "Interactionables", apart from the chest's parent under "-
        // World -". The Interactionables script lives on this one.
        var interaction = Make("Interactionables");
        var interactionables = interaction.AddComponent<Interactionables>();
        (interactionables.interactionCheck, interactionables.keyInstructions, interactionables.gameState) = (interactionCheck, keyInstructions, gameStateObject);
        var tagger = Make("WorldTagCreator");
        tagger.AddComponent<WorldTagCreator>();

        (animation.interactionScript, animation.TibuAnimator, animation.PlayerObject, animation.AudioController, animation.gameState) = (interaction, tibu, player, audioObject, gameStateObject);
        (inventory.inventoryCanvas, inventory.rayCastHolder, inventory.handTarget, inventory.gameState, inventory.animationController) = (overlay, cameraObject, Make("Hand", player, 0.5f, 0, 0.5f), gameStateObject, animationObject);
        (inventory.frictionMaterial, inventory.noFrictionMaterial) = (movement.withFriction, movement.withoutFriction);
        (gameState.RayCastTarget, gameState.Inventar, gameState.ObjectLibrary, gameState.WorldTagCreator, gameState.AudioController, gameState.animationController) = (cameraObject, inventoryObject, library.gameObject, tagger, audioObject, animationObject);
        (gameState.edelstein1Trigger, gameState.edelstein2Trigger, gameState.edelstein3Trigger, gameState.help) = (slots[0], slots[1], slots[2], help);
        (gameState.edelsteinPivot1, gameState.edelsteinPivot2, gameState.edelsteinPivot3) = (gemPivots[0], gemPivots[1], gemPivots[2]);
        // Both handlers get the same references, because the clip events bound at 170 and 172
        // reach whichever handler sits on the animated object.
        foreach (var handler in new[] { lore.AddComponent<AnimationEventHandler>(), mainRoom.AddComponent<AnimationEventHandler>() })
            (handler.mainCamera, handler.sceneCamera, handler.mainRoom, handler.audioController) = (cameraObject, sceneCamera, mainRoom, audioObject);
    }

    /// <summary>
    /// The position is local to the parent, or world position when the parent is null.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
    {
        var made = new GameObject(name);
        made.transform.SetParent(parent?.transform);
        made.transform.localPosition = new Vector3(x, y, z);
        return made;
    }

    static T Box<T>(GameObject owner, float x, float y, float z) where T : Collider, new()
    {
        var collider = owner.AddComponent<T>();
        collider.size = new Vector3(x, y, z);
        return collider;
    }

    static BoxCollider Box(GameObject owner, float x, float y, float z) => Box<BoxCollider>(owner, x, y, z);

    static GameObject Trigger(string name, GameObject parent, float x, float y, float z)
    {
        var trigger = Make(name, parent, x, y, z);
        // A 0.6 m trigger cube, so it reports overlaps instead of blocking.
        Box(trigger, 0.6f, 0.6f, 0.6f).isTrigger = true;
        return trigger;
    }

    /// <summary>A pivot with a Rigidbody holding the item, whose collider the caller adds.</summary>
    static GameObject Item(string pivotName, string name, GameObject parent, float x, float y, float z)
    {
        var pivot = Make(pivotName, parent, x, y, z);
        pivot.AddComponent<Rigidbody>();
        // The item child sits at the pivot's origin.
        Make(name, pivot);
        return pivot;
    }

    static GameObject Coal(int number, GameObject parent, float x, float y, float z)
    {
        var pivot = Item("CoalPivot" + number, "Kohle" + number, parent, x, y, z);
        // A radius of 0.15 at height 0.15 makes a ground coal rest exactly on y 0.
        pivot.transform.Find("Kohle" + number).gameObject.AddComponent<SphereCollider>().radius = 0.15f;
        return pivot;
    }

    static GameObject Document(string name, string file)
    {
        var owner = Make(name);
        // The UXML path is relative to the project's assets.
        owner.AddComponent<UIDocument>().sourceFile = file;
        return owner;
    }

    static AudioSource Sound(string name, GameObject parent) => Make(name, parent).AddComponent<AudioSource>();

    static VideoPlayer Video(int number, GameObject parent)
    {
        var video = Make("Video" + number, parent).AddComponent<VideoPlayer>();
        video.isLooping = true;
        return video;
    }
}
