// One test a job of the game, each through the scenes as the start builds them.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts from the fresh first scene that the SceneTest constructor loads. Frames steps
/// 1/60 s per frame, so frame counts here turn into seconds at 60 to the second: 60 frames is 1 s
/// and 180 frames is 3 s.
/// </summary>
public class GameTests : SceneTest
{
    [Fact]
    public void Menu_plays_its_sound_quits_and_loads_the_game()
    {
        Get<Starttt>("Canvas").Op();
        Assert.True(Get<AudioSource>("AOP").isPlaying);
        // The test carries on after QuitGame, so the quit is seen only through the quitCalled
        // flag, and PlayGame can still be called afterwards.
        Get<Open>("Canvas").QuitGame();
        Assert.True(Application.quitCalled);
        Get<Open>("Canvas").PlayGame();
        // A GameManager being findable after PlayGame is what shows that the game scene was
        // loaded.
        Assert.NotNull(Object.FindObjectOfType<GameManager>());
    }

    [Fact]
    public void Intro_types_each_line_goes_on_by_click_and_then_hands_over_the_controls()
    {
        Get<Open>("Canvas").PlayGame();
        // Horizontal is held from the start. The later position check can then show that the
        // player stays put until the intro hands over the controls.
        Input.SetAxis("Horizontal", 1);
        var text = Get<Text>("Text");
        // After 7 frames exactly one character must be shown, and after 13 frames exactly two.
        // This pins how fast characters appear without fixing an exact interval.
        Frames(7);
        Assert.Equal("我", text.text);
        Frames(6);
        Assert.Equal("我是", text.text);
        // A click moves on to the next line, and the 30 frames give that line time to start
        // typing.
        Click();
        Frames(30);
        Assert.StartsWith("今天", text.text);
        // Four more clicks run out the intro. The held axis must still not have moved the player
        // right after them.
        for (var line = 0; line < 4; line++)
        {
            Click();
        }
        Assert.Equal(0, Get("Cirno").transform.position.x);
        // Ten frames let the intro close: the text is emptied, TextDown is hidden, and the held
        // Horizontal axis now moves the player to positive x.
        Frames(10);
        Assert.Equal("", text.text);
        Assert.False(Get("TextDown").activeSelf);
        Assert.True(Get("Cirno").transform.position.x > 0);
        // With the controls handed over, holding the mouse button must put an active bullet in the
        // scene within one frame.
        Input.SetMouseButton(true);
        Frames(1);
        Assert.NotNull(Shown("Bullet(Clone)"));

        // The second half checks Tiaoguo. Loading the game again and calling it one frame in must
        // hide both TextDown and tiaoguo.
        Get<Open>("Canvas").PlayGame();
        Frames(1);
        Get<TextWord>("Canvas").Tiaoguo();
        Frames(1);
        Assert.False(Get("TextDown").activeSelf);
        Assert.False(Get("tiaoguo").activeSelf);
    }

    [Fact]
    public void Walking_moves_at_moveSpeed_diagonally_no_faster_feeds_the_animator_and_the_camera_follows()
    {
        EnterGame();
        Input.SetAxis("Horizontal", 1);
        Input.SetAxis("Vertical", 1);
        // Both axes are held for 60 frames (1 s). Speed must stay 5 along the diagonal, so each
        // axis gets about 5/√2 ≈ 3.54 and not 5.
        Frames(60);
        var player = Get("Cirno").transform.position;
        var velocity = Get<Rigidbody2D>("Cirno").velocity;
        Assert.Equal(5, System.MathF.Sqrt(velocity.sqrMagnitude), 3);
        // x stays equal to y + 2, so the starting offset of x − y = 2 is kept when both axes move
        // alike. The range of 3 to 4 brackets the expected 3.54.
        Assert.Equal(player.x, player.y + 2, 3);
        Assert.InRange(player.x, 3, 4);
        var animator = Get<Animator>("Cirno");
        // IX and IY read the raw axis values of 1. Speed reads 1, not √2 ≈ 1.41, so the animator
        // gets a magnitude no greater than 1.
        Assert.Equal(1, animator.GetFloat("IX"));
        Assert.Equal(1, animator.GetFloat("IY"));
        Assert.Equal(1, animator.GetFloat("Speed"), 3);
        var camera = Get("Main Camera").transform.position;
        // Part way through, the camera sits between 0.5 and the player's x, so it trails the
        // player instead of matching it at once.
        Assert.InRange(camera.x, 0.5f, player.x);
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        // Two seconds after release, Speed is 0 and the camera has caught up to within 0.1 on x,
        // while z stays at -10.
        Frames(120);
        Assert.Equal(0, animator.GetFloat("Speed"));
        camera = Get("Main Camera").transform.position;
        Assert.Equal(player.x, camera.x, 1);
        Assert.Equal(-10, camera.z);
    }

    [Fact]
    public void Shooting_fires_toward_the_cursor_once_an_interval_and_a_hit_leaves_an_explosion()
    {
        EnterGame();
        // The cursor moves from the default (640, 360) straight up to y = 720. Shots are then
        // expected along +y, which is checked by velocity.y being 15 and Ice's right axis pointing
        // up.
        Input.mousePosition = new Vector3(640, 720);
        Input.SetMouseButton(true);
        Frames(1);
        Assert.True(Get("Shiled").activeSelf);
        // Holding for 60 frames (1 s) must yield exactly 5 active bullets, roughly one every 12
        // frames.
        Frames(59);
        // The list is kept so that bullets[0] can be hit later, after more frames have run.
        var bullets = Engine.Objects.Where(o => o.activeInHierarchy && o.name == "Bullet(Clone)").ToList();
        Assert.Equal(5, bullets.Count);
        Assert.Equal(15, Get<Rigidbody2D>("Bullet(Clone)").velocity.y, 1);
        Assert.True(Get("Ice").transform.right.y > 0.99f);
        // After a 30-frame release, Biaoshi shows and Shiled hides. The count of 5 here includes
        // inactive clones, so no new bullet was made.
        Input.SetMouseButton(false);
        Frames(30);
        Assert.True(Get("Biaoshi").activeSelf);
        Assert.False(Get("Shiled").activeSelf);
        Assert.Equal(5, Engine.Objects.Count(o => o.name == "Bullet(Clone)"));

        // A bullet touching Sign's collider drops out of the object list (5 → 4) and leaves an
        // active Explosion clone. That clone is no longer shown 31 frames later.
        bullets[0].SendMessage("OnTriggerEnter2D", Get<Collider2D>("Sign"));
        Frames(1);
        Assert.Equal(4, Engine.Objects.Count(o => o.name == "Bullet(Clone)"));
        Assert.NotNull(Shown("Explosion(Clone)"));
        Frames(31);
        Assert.Null(Shown("Explosion(Clone)"));
    }

    [Fact]
    public void Signboard_shows_its_panel_while_the_player_is_there_unless_hidden()
    {
        EnterGame();
        Touch("Cirno", "Sign");
        Frames(1);
        Assert.True(Get("Panel").activeSelf);
        Get<Sign>("Sign").Yin();
        Frames(1);
        Assert.False(Get("Panel").activeSelf);
        Get<Sign>("Sign").Xian();
        Frames(1);
        Assert.True(Get("Panel").activeSelf);
        Touch("Cirno", "Sign", "OnTriggerExit2D");
        Frames(1);
        Assert.False(Get("Panel").activeSelf);
    }

    [Fact]
    public void Rules_type_five_lines_while_the_player_is_held_and_then_give_everything_back()
    {
        EnterGame();
        Touch("Cirno", "Sign");
        Get<Ques>("Canvas").启动();
        Frames(1);
        Input.SetAxis("Horizontal", 1);
        Frames(59);
        var text = Get<Text>("Text");
        Assert.StartsWith("这是一个躲弹幕", text.text);
        Assert.Equal(0, Get("Cirno").transform.position.x);
        Assert.False(Get("Panel").activeSelf);
        Click();
        Frames(30);
        Assert.StartsWith("强大", text.text);
        for (var line = 0; line < 4; line++)
        {
            Click();
        }
        Frames(10);
        Assert.False(Get("TextDown").activeSelf);
        Assert.True(Get("Panel").activeSelf);
        Assert.True(Get("Cirno").transform.position.x > 0);
    }

    [Fact]
    public void A_round_sets_its_difficulty_and_fairies_take_turns_firing_at_the_player()
    {
        // Each row gives the Starty call, then the Max, showFairyIntervalSeconds and Fx values the
        // manager must hold right after it.
        var levels = new (System.Action<Starty> start, int max, float interval, float length)[]
        {
            (s => s.NormalKaishi(), 4, 0.6f, 60), (s => s.HardKaishi(), 5, 0.4f, 80),
            (s => s.LunaticKaishi(), 5, 0.3f, 99), (s => s.EasyKaishi(), 3, 0.7f, 40),
        };
        // EnterGame reloads for every row, so the loop ends in an Easy round (Max 3, interval 0.7,
        // Fx 40), and the rest of the test relies on that.
        foreach (var level in levels)
        {
            EnterGame();
            level.start(Get<Starty>("Canvas"));
            Assert.Equal((level.max, level.interval, level.length), (Manager.Max, Manager.showFairyIntervalSeconds, Manager.Fx));
        }
        Assert.True(Get("tim").activeSelf && Get("li").activeSelf && Get("Bom").activeSelf);
        Assert.False(Get("Sign").activeSelf);
        // The live Fairy count is sampled every frame for 300 frames (5 s). Its peak must be 3,
        // Easy's Max, and hid turns true once a count falls below the previous frame's.
        var (most, shown, hid) = (0, 0, false);
        for (var frame = 0; frame < 300; frame++)
        {
            Frames(1);
            var now = Object.FindObjectsOfType<Fairy>().Length;
            (most, shown, hid) = (System.Math.Max(most, now), now, hid || now < shown);
        }
        Assert.Equal(3, most);
        Assert.True(hid);
        // Five seconds into a 40 s round, Refx is near 35, and tim shows exactly its ToString
        // form.
        Assert.Equal(Manager.Refx.ToString(), Get<Text>("tim").text);
        Assert.InRange(Manager.Refx, 34.9f, 35.1f);
        var fired = Engine.Objects.Count(o => o.name == "Zidan(Clone)");
        // This waits up to 120 frames for the Zidan(Clone) count to grow, meaning a fairy has
        // fired.
        for (var frame = 0; fired == Engine.Objects.Count(o => o.name == "Zidan(Clone)") && frame < 120; frame++)
        {
            Frames(1);
        }
        var zidan = Engine.Objects.Last(o => o.name == "Zidan(Clone)").transform;
        var from = zidan.position;
        Frames(2);
        var flight = ((Vector2)(zidan.position - from)).normalized;
        var aim = ((Vector2)(Get("Cirno").transform.position - from)).normalized;
        // The player is not moving here. The shot's direction over two frames must match the
        // direction from its position to the player: the dot product of the two unit vectors is 1
        // to three places.
        Assert.Equal(1, flight.x * aim.x + flight.y * aim.y, 3);
    }

    [Fact]
    public void Enemy_bullets_cost_lives_break_on_two_ice_hits_vanish_in_the_banner_and_bounce()
    {
        StartEasyRound();
        // One Zidan hit on the player must show ercan, hide sancan and play biu within two frames.
        WaitFor("Zidan(Clone)").SendMessage("OnTriggerEnter2D", Get<Collider2D>("Cirno"));
        Frames(2);
        Assert.True(Get("ercan").activeSelf);
        Assert.False(Get("sancan").activeSelf);
        Assert.True(Get<AudioSource>("biu").isPlaying);

        var zidan = WaitFor("Zidan(Clone)");
        // The first Bullet hit leaves the Zidan active, and the second deactivates it. That break
        // plays Bo and brings Boom to 7, one above the 6 an Easy round holds.
        zidan.SendMessage("OnTriggerEnter2D", Get<Collider2D>("Bullet"));
        Assert.True(zidan.activeInHierarchy);
        zidan.SendMessage("OnTriggerEnter2D", Get<Collider2D>("Bullet"));
        Assert.False(zidan.activeInHierarchy);
        Assert.Equal(7, Manager.Boom);
        Assert.True(Get<AudioSource>("Bo").isPlaying);
        // 7 + 20 AddB calls would give 27, but Boom reads 16, so AddB stops at 16.
        for (var piece = 0; piece < 20; piece++)
        {
            Manager.AddB();
        }
        Assert.Equal(16, Manager.Boom);

        zidan = WaitFor("Zidan(Clone)");
        // A Zidan touching the Baner collider is deactivated at once.
        zidan.SendMessage("OnTriggerEnter2D", Get<Collider2D>("Baner"));
        Assert.False(zidan.activeInHierarchy);

        zidan = WaitFor("Zidan(Clone)");
        var start = zidan.transform.position;
        Frames(1);
        var step = zidan.transform.position - start;
        // The normal points against the measured x step. The following step must keep its y and
        // negate its x, a mirror bounce off a vertical wall.
        zidan.SendMessage("OnCollisionEnter2D", new Collision2D(new Vector2(step.x > 0 ? -1 : 1, 0)));
        start = zidan.transform.position;
        Frames(1);
        var bounced = zidan.transform.position - start;
        Assert.Equal(-step.x, bounced.x, 4);
        Assert.Equal(step.y, bounced.y, 4);
    }

    [Fact]
    public void Bomb_needs_twelve_pieces_spends_them_and_shows_the_banner_for_three_seconds()
    {
        StartEasyRound();
        Frames(2);
        // R with only 6 pieces changes nothing: Boom stays 6 and Baner stays hidden.
        Input.PressKey(KeyCode.R);
        Frames(2);
        Assert.Equal(6, Manager.Boom);
        Assert.False(Get("Baner").activeSelf);
        // Six more pieces make 12, which shows x12 but not x16. R then spends all 12, down to 0,
        // and shows Baner.
        for (var piece = 0; piece < 6; piece++)
        {
            Manager.AddB();
        }
        Frames(2);
        Assert.True(Get("x12").activeSelf);
        Assert.False(Get("x16").activeSelf);
        Input.PressKey(KeyCode.R);
        Frames(1);
        Assert.Equal(0, Manager.Boom);
        Assert.True(Get("Baner").activeSelf);
        // Baner still shows at 171 frames and is gone by 186, so it lasts about 3 s (180 frames).
        Frames(170);
        Assert.True(Get("Baner").activeSelf);
        Frames(15);
        Assert.False(Get("Baner").activeSelf);
    }

    [Fact]
    public void Round_ends_on_time_or_on_lost_lives_the_fairies_stop_and_the_signboard_comes_back()
    {
        StartEasyRound();
        // After 40 s plus 30 frames, the Easy round ends with jiesuan and not shibai. 8 Fairy
        // objects remain, and no new Zidan appears over the next 180 frames.
        Frames(40 * 60 + 30);
        Assert.True(Get("jiesuan").activeSelf);
        Assert.False(Get("shibai").activeSelf);
        Assert.Equal(8, Object.FindObjectsOfType<Fairy>().Length);
        var fired = Engine.Objects.Count(o => o.name == "Zidan(Clone)");
        Frames(180);
        Assert.Equal(fired, Engine.Objects.Count(o => o.name == "Zidan(Clone)"));
        Get<Open>("Canvas").Back();
        Assert.True(Get("Sign").activeSelf);
        Assert.False(Get("jiesuan").activeSelf || Get("tim").activeSelf || Get("li").activeSelf || Get("Bom").activeSelf);

        Get<Starty>("Canvas").EasyKaishi();
        // Four LoseLife calls end the round on the shibai path, with jican shown and lingcan
        // hidden.
        for (var hit = 0; hit < 4; hit++)
        {
            Manager.LoseLife();
        }
        Frames(2);
        Assert.True(Get("shibai").activeSelf);
        Assert.True(Get("jican").activeSelf);
        Assert.False(Get("lingcan").activeSelf);
        Get<Open>("Canvas").ImBack();
        Assert.True(Get("Sign").activeSelf);
        Assert.False(Get("shibai").activeSelf || Get("jican").activeSelf || Get("tim").activeSelf);
    }

    [Fact]
    public void Pause_freezes_the_countdown_until_resumed_and_home_leaves_with_time_running()
    {
        StartEasyRound();
        Frames(10);
        // Escape sets timeScale to 0 and shows Pause. timi does not move over 60 frames, and it
        // grows again after 继续.
        Input.PressKey(KeyCode.Escape);
        Frames(1);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Get("Pause").activeSelf);
        var timi = Manager.timi;
        Frames(60);
        Assert.Equal(timi, Manager.timi);
        var open = Get<Open>("Canvas");
        open.继续();
        Assert.False(Get("Pause").activeSelf);
        Frames(10);
        Assert.True(Manager.timi > timi);
        open.Zanting();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Get("Pause").activeSelf);
        // HomeGame puts timeScale back to 1 and loads the scene holding Starttt, where no
        // GameManager exists.
        open.HomeGame();
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Object.FindObjectOfType<Starttt>());
        Assert.Null(Object.FindObjectOfType<GameManager>());
    }

    [Fact]
    public void Toggle_switches_the_tune_and_the_bird()
    {
        EnterGame();
        var toggle = Get<Toggle>("tog");
        // Setting isOn invokes the toggle's handler only on a real change, so each assignment here
        // flips from the other state.
        toggle.isOn = true;
        Assert.True(Get<AudioSource>("mysBgm").isPlaying);
        Assert.False(Get<AudioSource>("daiBgm").isPlaying);
        Assert.True(Get("bird").activeSelf);
        toggle.isOn = false;
        Assert.False(Get<AudioSource>("mysBgm").isPlaying);
        Assert.True(Get<AudioSource>("daiBgm").isPlaying);
        Assert.False(Get("bird").activeSelf);
    }

    [Fact]
    public void Rooms_fade_while_the_player_is_inside_and_props_turn_move_and_bounce()
    {
        EnterGame();
        // Touch notifies at once, without frames. Inside, BlackBo is fully transparent and LightBo
        // fully opaque, and leaving swaps both.
        Touch("Cirno", "BlackBo");
        Touch("Cirno", "LightBo");
        Assert.Equal(0, Get<SpriteRenderer>("BlackBo").color.a);
        Assert.Equal(1, Get<SpriteRenderer>("LightBo").color.a);
        Touch("Cirno", "BlackBo", "OnTriggerExit2D");
        Touch("Cirno", "LightBo", "OnTriggerExit2D");
        Assert.Equal(1, Get<SpriteRenderer>("BlackBo").color.a);
        Assert.Equal(0, Get<SpriteRenderer>("LightBo").color.a);

        // Over 10 frames (1/6 s), Rolleft turns +20° and Rollight −20°, which is 120° per second
        // each way. Xiaoqiu moves 2/6 ≈ 0.333, which is 2 units per second.
        var left = Angle("Rolleft");
        var right = Angle("Rollight");
        var ball = Get("Xiaoqiu").transform.position.x;
        Frames(10);
        Assert.Equal(20, Angle("Rolleft") - left, 2);
        Assert.Equal(-20, Angle("Rollight") - right, 2);
        Assert.Equal(ball + 2 / 6f, Get("Xiaoqiu").transform.position.x, 3);
        // A collision with normal (−1, 0) turns Xiaoqiu around, so the next 10 frames bring it
        // back to its starting x.
        Get("Xiaoqiu").SendMessage("OnCollisionEnter2D", new Collision2D(new Vector2(-1, 0)));
        Frames(10);
        Assert.Equal(ball, Get("Xiaoqiu").transform.position.x, 3);

        // Trans places Cirno at Sign's x and y.
        Get<Move>("Cirno").Trans();
        Assert.Equal(Get("Sign").transform.position.x, Get("Cirno").transform.position.x);
        Assert.Equal(Get("Sign").transform.position.y, Get("Cirno").transform.position.y);
    }

    /// <summary>
    /// Returns the heading of the object's right axis in degrees, in Atan2's range of −180 to 180.
    /// </summary>
    private static float Angle(string name)
    {
        var right = Get(name).transform.right;
        return Mathf.Atan2(right.y, right.x) * Mathf.Rad2Deg;
    }
}
