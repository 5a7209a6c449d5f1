/*
 * Drives the game's scene components one at a time in a simulated engine: a UI panel's push and
 * pop, messenger events, the object pool, collision reactions, the brain that ends a round,
 * physics setup, motion behaviours, the camera, and the touch, drag and model-dragging
 * controllers. Most tests build bare GameObjects with only the components under test, run a frame
 * so Awake and Start happen, then feed keys, pointer positions or SendMessage collisions.
 * Full-game tests use StartGame and reach the running controller through game.Ctrl. Results are
 * read from object state, the Log lines the scripts write, and the game's text description.
 */
using System;
using System.Linq;
using SimpleUIFrame;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class SceneBehaviourTests : PlayerTest
{
    [Fact]
    public void TestLoadPanelOpensTheItemMessagePanelAndItsCloseButtonPopsAndHidesIt()
    {
        // One frame lets TestLoadPanel push the item message panel, which logs " on enter ".
        Game game = StartGame();
        game.Canvas.gameObject.AddComponent<TestLoadPanel>();
        game.Frames(1);
        ItemMessagePanel panel = game.Canvas.GetComponentsInChildren<ItemMessagePanel>()[0];
        Assert.Contains(" on enter ", Log);

        // Close pops the panel, hides it and logs " on exit ".
        game.Tap("ItemMessage/Close");
        Assert.False(panel.gameObject.activeSelf);
        Assert.Contains(" on exit ", Log);

        // Pushing the panel again and closing it returns to the main menu.
        UIManager.Instance.PushPanel(UIPanelType.ItemMessage);
        game.Tap("ItemMessage/Close");
        Assert.Contains("[MainMenu]", game.Describe());
    }

    static GameObject Thing(string name, params Type[] components)
    {
        return new GameObject(name, components);
    }

    static Camera MainCamera(float size)
    {
        // The "MainCamera" tag is what lets Camera.main find this camera.
        GameObject go = Thing("Main Camera", typeof(Camera));
        go.tag = "MainCamera";
        Camera camera = go.GetComponent<Camera>();
        camera.orthographicSize = size;
        return camera;
    }

    [Fact]
    public void MessengerEventsReachEveryListenerUntilItIsDestroyedOrALevelLoads()
    {
        Thing("A", typeof(TestEvents));
        GameObject b = Thing("B", typeof(TestEvents_2));
        GameObject helper = Thing("Helper", typeof(MessengerHelper));
        // The first frame runs Awake and Start, so the listeners register before any key is
        // pressed.
        Engine.Frame(Game.FrameTime);

        Game.Key(KeyCode.Space);
        Game.Key(KeyCode.J);
        Assert.Equal(new[] { "awake", "startdemo_user", " name : B  arg :  demo_user" }, Log);

        // After B is destroyed and a frame passes, J adds only A's line as the fourth entry.
        Object.Destroy(b);
        Engine.Frame(Game.FrameTime);
        Game.Key(KeyCode.J);
        Assert.Equal(4, Log.Count);
        Assert.Equal("startdemo_user", Log[3]);

        // A level load clears the listeners: after it, neither key adds a line.
        helper.GetComponent<MessengerHelper>().OnLevelWasLoaded(1);
        Game.Key(KeyCode.Space);
        Game.Key(KeyCode.J);
        Assert.Equal(4, Log.Count);
    }

    [Fact]
    public void ThePoolMakesNamedCopiesAndHandsBackTheOldestRecycledOne()
    {
        GameObject prefabs = Thing("Prefabs");
        // The prefab sits under an inactive parent so the registered original stays out of play
        // and is not counted as a made copy.
        prefabs.SetActive(false);
        GameObject cube = Thing("Cube");
        cube.transform.SetParent(prefabs.transform, false);
        Resources.Add("Prefab/Cube", cube);
        // The pool is a shared singleton, so it is emptied before the test.
        ObjectPool.GetInstance().ClearPool();
        Thing("Pool", typeof(TestPool));
        Engine.Frame(Game.FrameTime);

        Game.Key(KeyCode.U);
        Game.Key(KeyCode.U);
        // Copies are named "Cube" with no "(Clone)" and sit at the root, which separates them from
        // the prefab under "Prefabs".
        GameObject[] made = Engine.Objects.Where(o => o.name == "Cube" && o.transform.parent == null).ToArray();
        Assert.Equal(2, made.Length);
        Assert.Equal(-1f, made[0].transform.position.x);
        Assert.Equal(-2f, made[1].transform.position.x);

        // Recycling deactivates the object. Because made[1] was recycled first, it is the one
        // handed back first.
        ObjectPool.GetInstance().RecycleObj(made[1]);
        ObjectPool.GetInstance().RecycleObj(made[0]);
        Assert.False(made[0].activeSelf || made[1].activeSelf);
        Assert.Same(made[1], ObjectPool.GetInstance().GetObj("Cube"));
        Assert.True(made[1].activeSelf);
    }

    [Fact]
    public void CollisionsTurnOnGravityMovePartsAndHideBread()
    {
        GameObject player = Thing("Player");
        // The player is on layer 8, and only collisions with it trigger the reactions below; layer
        // 5 is ignored.
        player.layer = 8;
        GameObject wall = Thing("Wall");
        wall.layer = 5;
        GameObject block = Thing("Block", typeof(Rigidbody2D), typeof(AutoOpenGravity));
        block.GetComponent<Rigidbody2D>().gravityScale = 0;
        GameObject top = Thing("Top");
        GameObject animated = Thing("Animated", typeof(Animator));
        animated.transform.SetParent(top.transform, false);
        GameObject part = Thing("Part");
        part.transform.SetParent(Thing("Group").transform, false);
        // The part is nested Top > Animated > Group > Part, so the move to the top can be seen.
        part.transform.parent.SetParent(animated.transform, false);
        part.AddComponent<Rigidbody2D>().gravityScale = 0;
        // AutoSetParent is added while the part is inactive and only starts when the part is
        // turned back on.
        part.SetActive(false);
        part.AddComponent<AutoSetParent>();
        part.SetActive(true);
        GameObject bread = Thing("Bread", typeof(Item_Bread));
        Engine.Frame(Game.FrameTime);

        block.SendMessage("OnCollisionEnter2D", new Collision2D(wall));
        Assert.Equal(0f, block.GetComponent<Rigidbody2D>().gravityScale);
        block.SendMessage("OnCollisionEnter2D", new Collision2D(player));
        Assert.Equal(1f, block.GetComponent<Rigidbody2D>().gravityScale);

        part.SendMessage("OnCollisionEnter2D", new Collision2D(wall));
        Assert.Equal("Group", part.transform.parent.name);
        // A player hit reparents the part to Top, the transform above the Animator, and sets its
        // gravity to 0.5.
        part.SendMessage("OnCollisionEnter2D", new Collision2D(player));
        Assert.Same(top.transform, part.transform.parent);
        Assert.Equal(0.5f, part.GetComponent<Rigidbody2D>().gravityScale);

        // Bread reacts to 3D collisions, and only the player hides it.
        bread.SendMessage("OnCollisionEnter", new Collision(wall));
        Assert.True(bread.activeSelf);
        bread.SendMessage("OnCollisionEnter", new Collision(player));
        Assert.False(bread.activeSelf);
    }

    [Fact]
    public void TheBrainEndsTheRoundOnceAndOnlyForBlocksNotOnThePlayersLayer()
    {
        Game game = StartGame();
        // The wait, tap and wait bring the round into Running, with the brain live.
        game.Wait(0.6f);
        game.Tap("TapToStart");
        game.Wait(3.2f);

        // A hit from an object on the player's layer leaves the round running.
        game.Ctrl.BrainSp.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(game.Ctrl.PlayerSp.gameObject));
        Assert.Equal(GameState.Running, game.Ctrl.GameState);
        game.Hit();
        Assert.Equal(GameState.Over, game.Ctrl.GameState);
        // Ending the round disables the brain's collider …
        Assert.False(game.Ctrl.BrainSp.GetComponent<CircleCollider2D>().enabled);
        // … so a second hit reaches nothing, as the harness output reports.
        game.Hit();
        Assert.Contains("Nothing strikes the brain now.", Output.ToString());
    }

    [Fact]
    public void TestChangeValueSetsMaterialsAndGravityAndSpacePutsBodiesBack()
    {
        GameObject root = Thing("Bodies");
        TestChangeValue values = root.AddComponent<TestChangeValue>();
        values.Physic_1 = new PhysicsMaterial2D();
        values.Physic_2 = new PhysicsMaterial2D();
        values.PlayerMaterial = new PhysicsMaterial2D();
        GameObject body = Thing("Body", typeof(Rigidbody2D));
        body.transform.SetParent(root.transform, false);
        // The position set before the first frame is the one Space later restores.
        body.transform.position = new Vector3(1, 2, 0);
        Engine.Frame(Game.FrameTime);
        // Start sets these friction and bounciness values and gives each child body a gravity
        // scale of 0.5.
        Assert.Equal(new[] { 0.5f, 1f, 1.5f, 2f, 2f, 0.5f }, new[] { values.Physic_1.friction, values.Physic_1.bounciness, values.Physic_2.friction, values.Physic_2.bounciness, values.PlayerMaterial.friction, values.PlayerMaterial.bounciness });
        Rigidbody2D rigid = body.GetComponent<Rigidbody2D>();
        Assert.Equal(0.5f, rigid.gravityScale);

        rigid.angularVelocity = 90;
        // Thirty frames of falling from y = 2 drop the body below 1.9.
        for (int i = 0; i < 30; i++)
            Engine.Frame(Game.FrameTime);
        Assert.True(body.transform.position.y < 1.9f);
        Game.Key(KeyCode.Space);

        // Space puts the body back at its start, with zero vertical speed and zero rotation.
        Assert.Equal(2f, body.transform.position.y, 3);
        Assert.Equal(0f, rigid.velocity.y, 3);
        Assert.Equal(0f, rigid.rotation, 3);
    }

    [Fact]
    public void MotionBehavioursSpinFollowLimitHideAndResetScale()
    {
        MainCamera(5f);
        GameObject spinner = Thing("Spinner", typeof(Rigidbody2D), typeof(AutoRotation));
        spinner.GetComponent<Rigidbody2D>().gravityScale = 0;
        // m_Start must be set for the rotation to begin.
        spinner.GetComponent<AutoRotation>().m_Start = true;
        GameObject target = Thing("Target");
        GameObject follower = Thing("Follower", typeof(CameraFollow));
        // The follower starts (1,2) away from the target at the origin. After the target moves to
        // (3,4), it ends at (4,6) with z set to 10.
        follower.transform.position = new Vector3(1, 2, 0);
        follower.GetComponent<CameraFollow>().Target = target.transform;
        Thing("Limited", typeof(MoveLimit));
        // The camera reference is a private field, so it is wired in directly.
        GameScene.Wire(Engine.Objects.First(o => o.name == "Limited").GetComponent<MoveLimit>(), "m_GameCamera", Camera.main);
        GameObject notice = Thing("Notice", typeof(AutoDisable));
        GameObject button = Thing("Button", typeof(Animator), typeof(UnityEngine.UI.Button));
        button.SetActive(false);
        // Added while inactive with the object at scale 2; when it is turned on, the scale resets
        // to one.
        button.AddComponent<AutoCloseAnimator>();
        button.transform.localScale = Vector3.one * 2;
        Engine.Frame(Game.FrameTime);

        target.transform.position = new Vector3(3, 4, 0);
        for (int i = 0; i < 30; i++)
            Engine.Frame(Game.FrameTime);
        Assert.True(spinner.GetComponent<Rigidbody2D>().rotation > 0);
        Assert.Equal(new Vector3(4, 6, 10).ToString(), follower.transform.position.ToString());
        Assert.Contains(" limit x : 3  limit y :5", Log);
        // Still showing after 31 frames, and hidden after 62 frames in total.
        Assert.True(notice.activeSelf);
        for (int i = 0; i < 31; i++)
            Engine.Frame(Game.FrameTime);
        Assert.False(notice.activeSelf);
        button.SetActive(true);
        Assert.Equal(Vector3.one.ToString(), button.transform.localScale.ToString());
    }

    [Fact]
    public void TheCameraHoldsXAtZeroDuringARoundAndStopsOnStopMove()
    {
        Game game = StartGame();
        NewCameraCtrl camera = game.Ctrl.CameraCtrl;
        // Before the round starts, the camera moves freely with its velocity.
        camera.GetComponent<Rigidbody2D>().velocity = new Vector2(1, 1);
        game.Wait(0.5f);
        Assert.True(camera.transform.position.x > 0.4f);

        game.Tap("TapToStart");
        game.Wait(3.2f);
        // During a round, x is held near 0 while the camera climbs.
        Assert.InRange(camera.transform.position.x, 0f, 0.04f);
        Assert.True(camera.transform.position.y > 3f);
        camera.StopMove();
        Assert.Equal(Vector2.zero.ToString(), camera.GetCameraVelocity().ToString());
    }

    [Fact]
    public void TheTouchControllerFollowsADragAndRises()
    {
        Camera camera = MainCamera(5f);
        GameObject body = Thing("Body", typeof(Rigidbody2D), typeof(TouchController));
        body.GetComponent<Rigidbody2D>().gravityScale = 0;
        TouchController touch = body.GetComponent<TouchController>();
        Engine.Frame(Game.FrameTime);

        Input.mousePosition = new Vector3(360, 640, 0);
        touch.OnDown();
        Input.mousePosition = new Vector3(360 + 128, 640, 0);
        touch.OnDrag();
        for (int i = 0; i < 30; i++)
            Engine.Frame(Game.FrameTime);

        // A size-5 orthographic view on a 720 × 1280 screen is 2·5·720/1280 = 5.625 units wide. A
        // 128-pixel drag therefore maps to 128/720·5.625 = 1.0 unit.
        Assert.Equal(128f / 720 * 2 * 5 * 720 / 1280, body.transform.position.x, 1);
        Assert.InRange(body.transform.position.y, 0.02f, 0.1f);
    }

    [Fact]
    public void PlayerControllersMovesItsBodyToThePointerKeepingTheOffsetAtThePress()
    {
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
        // The canvas sits at the screen centre, so a pointer at (360,640) maps to local (0,0).
        canvas.transform.position = new Vector3(360, 640, 0);
        GameObject body = Thing("Body", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(PlayerControllers));
        body.transform.SetParent(canvas.transform, false);
        body.transform.localPosition = new Vector3(10, 0, 0);
        PlayerControllers controller = body.GetComponent<PlayerControllers>();
        controller.canvas = canvas.GetComponent<Canvas>();
        controller.playerRigidbody2D = body.GetComponent<Rigidbody2D>();
        controller.playerRigidbody2D.gravityScale = 0;
        Engine.Frame(Game.FrameTime);

        Input.mousePosition = new Vector3(360, 640, 0);
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.Frame(Game.FrameTime);
        // The press at local (0,0) kept the body's offset of (10,0). Moving to local (40,60) puts
        // the body at (50,60).
        Input.mousePosition = new Vector3(400, 700, 0);
        Engine.Frame(Game.FrameTime);
        Engine.Frame(Game.FrameTime);
        Input.SetKey(KeyCode.Mouse0, false);

        Assert.Equal(new Vector3(50, 60, 0).ToString(), body.transform.localPosition.ToString());

        Engine.Frame(Game.FrameTime);
        Engine.Frame(Game.FrameTime);
        // The second press, at local (−60,−40), stores an offset of (110,100) from the body at
        // (50,60). Moving to local (−50,−20) gives (60,80). The two frames before the press let
        // the release register first.
        Input.mousePosition = new Vector3(300, 600, 0);
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.Frame(Game.FrameTime);
        Engine.Frame(Game.FrameTime);
        Input.mousePosition = new Vector3(310, 620, 0);
        Engine.Frame(Game.FrameTime);
        Engine.Frame(Game.FrameTime);
        Input.SetKey(KeyCode.Mouse0, false);

        Assert.Equal(new Vector3(60, 80, 0).ToString(), body.transform.localPosition.ToString());
    }

    [Fact]
    public void ModelsPosChangeTogglesDraggingWithAClickFollowsTheMouseAndDeleteDestroysIt()
    {
        MainCamera(5f);
        GameObject model = Thing("Model", typeof(BoxCollider), typeof(Renderer), typeof(ModelsPosChange));
        model.transform.position = new Vector3(0, 0, 10);
        model.GetComponent<BoxCollider>().size = new Vector3(10, 10, 1);
        // (540,960) is three quarters across and up the 720 × 1280 screen. With size 5 this maps
        // to y = 0.25·10 = 2.5 and x = 0.25·10·0.5625 = 1.40625.
        Input.mousePosition = new Vector3(540, 960, 0);
        Engine.Frame(Game.FrameTime);
        Assert.Equal(Vector3.zero.x, model.transform.position.x);

        // Dragging is off until the model is clicked, which is why the frame above left it in
        // place.
        model.SendMessage("OnMouseDown");
        Engine.Frame(Game.FrameTime);
        Assert.Equal(new Vector3(1.40625f, 2.5f, 10).ToString(), model.transform.position.ToString());
        // While dragged, the model is tinted green.
        Assert.Equal(1f, model.GetComponent<Renderer>().material.color.g);
        Assert.Equal(0f, model.GetComponent<Renderer>().material.color.r);

        Input.SetKey(KeyCode.Delete, true);
        Engine.Frame(Game.FrameTime);
        // The Delete key destroys the model, and the engine's == operator reports a destroyed
        // object as null.
        Assert.True(model == null);
    }
}
