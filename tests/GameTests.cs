/*
 * Plays the game from end to end through Program's commands and checks what the scene and console
 * show. Each test starts from empty prefs and reset static game state, then loads the menu, so
 * tests cannot leak gold, unlocks or the picked ball into one another. The helpers find the ball
 * by its "player" tag and read labels, buttons and image alphas through Find, which sees only
 * active objects. Printed swaps the console out to capture sounds and the screen line, and Put
 * copies an obstacle prefab so that a contact command always has a target.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class, so that the tests run one at a time: the engine's state is static.
public class GameTests
{
    public GameTests()
    {
        // Prefs and the static fields below outlive a scene load, so they are reset before Load
        // lets the menu read them.
        PlayerPrefs.DeleteAll();
        menuManager.currball = 0;
        menuManager.mute = false;
        Program.quit = false;
        Program.Load("menu");
    }

    /// <summary>
    /// Null once the ball is gone, as after the last life.
    /// </summary>
    static GameObject Ball => GameObject.FindGameObjectWithTag("player");
    /// <summary>
    /// Angles come back in [0, 360), so a small turn to the right from 0 shows as about 340.
    /// </summary>
    static float Angle => Ball.transform.Find("line").eulerAngles.z;
    static string Shown(string name) => GameObject.Find(name).GetComponent<Text>().text;
    static bool On(string button) => GameObject.Find(button).GetComponent<Button>().interactable;
    static float Alpha(string image) => GameObject.Find(image).GetComponent<Image>().color.a;
    /// <summary>
    /// "def" covers both blocks and walls.
    /// </summary>
    static GameObject[] Board() => new[] { "coin", "life", "def", "enemy" }.SelectMany(GameObject.FindGameObjectsWithTag).ToArray();

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    /// <summary>Puts one more of the spawner's items on the board, so that a contact always finds one.</summary>
    static void Put(int obstacle) =>
        UnityEngine.Object.Instantiate(GameObject.Find("Spawner").GetComponent<Spawner>().obstacles[obstacle]);

    static string Printed(Action act)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        // The console is put back even when the action throws.
        try { act(); } finally { Console.SetOut(console); }
        return printed.ToString();
    }

    [Fact]
    public void Menu_OnAFirstLaunch_ShowsThePickedBallTheGoldAndTheTopScore()
    {
        // Loads a second time only to capture what the load prints.
        Assert.Contains("screen 1080x1920 full screen", Printed(() => Program.Load("menu")));
        Assert.Equal("normball(Clone)", Ball.name);
        Assert.False(Ball.transform.Find("line").gameObject.activeSelf);
        Assert.Equal("Normal ball", Shown("txtDesc"));
        Assert.Equal("25", Shown("txtGold"));
        Assert.Equal("TOP: 0", Shown("txtHiScore"));
    }

    [Fact]
    public void Browsing_ShowsWhetherABallIsLockedAndStopsAtBothEnds()
    {
        // Left on the first ball changes nothing, so right lands on the gold ball, index 1.
        Run("left", "right");
        Assert.Equal("Gold ball: 3 gold a coin (LOCKED)", Shown("txtDesc"));
        Assert.Equal("UNLOCK: 25", Shown("txtUnlock"));
        Assert.True(Alpha("dollar") > 0);
        Assert.False(On("btnStart"));
        // From index 1, four rights would reach 5; browsing stops at 4, the last ball.
        Run("right", "right", "right", "right");
        Assert.Equal("blackholeball(Clone)", Ball.name);
        Run("left", "left", "left", "left", "left");
        Assert.Equal("Normal ball", Shown("txtDesc"));
        Assert.Equal(string.Empty, Shown("txtUnlock"));
        Assert.Equal(0, Alpha("dollar"));
        Assert.True(On("btnStart"));
    }

    [Fact]
    public void Buying_WithTheExactPrice_UnlocksTheBallAndKeepsIt()
    {
        // The price of 25 equals the starting 25 gold, leaving 0.
        Run("right", "buy");
        Assert.Equal("Gold ball: 3 gold a coin", Shown("txtDesc"));
        Assert.Equal("0", Shown("txtGold"));
        Assert.True(On("btnStart"));
        // A fresh load shows the unlock and the spent gold were stored.
        Program.Load("menu");
        Run("left", "right");
        Assert.Equal("0", Shown("txtGold"));
        Assert.True(On("btnStart"));
    }

    [Fact]
    public void Buying_WithLessGoldThanThePrice_ChangesNothing()
    {
        Run("right", "right", "buy");
        Assert.Equal("25", Shown("txtGold"));
        Assert.Equal(0, PlayerPrefs.GetInt("Ball2"));
        Assert.False(On("btnStart"));
    }

    [Fact]
    public void Mute_SilencesEverySoundAndIsRestoredAfterASceneLoad()
    {
        // Ball 3 is unlocked so that Start is allowed on it.
        PlayerPrefs.SetInt("Ball3", 1);
        Run("mute", "right", "right", "right");
        Assert.Equal(1, Alpha("unmute"));
        Assert.Equal(0, Ball.GetComponent<AudioSource>().volume);
        Run("start");
        Assert.Equal(1, Alpha("unmute"));
        Assert.Equal(0, Ball.GetComponent<AudioSource>().volume);
        // Puts a coin and a block in place so that each contact has a target; none of the contacts
        // may print a sound.
        Put(0);
        Put(2);
        Assert.DoesNotContain("sound", Printed(() => Run("hit def", "enter coin", "enter UU")));
    }

    [Fact]
    public void Start_LaysFiveRowsWithThePickedBallAndTheHud()
    {
        PlayerPrefs.SetInt("Gold", 40);
        Run("start");
        Assert.Equal("normball(Clone)", Ball.name);
        Assert.Equal(5, Board().Select(o => o.transform.position.y).Distinct().Count());
        Assert.Equal(new[] { "0", "20", "40" }, new[] { Shown("txtScore"), Shown("txtLife"), Shown("txtGold") });
    }

    [Fact]
    public void Aiming_TurnsTheLineFasterWhileHeldAndByTwoAKeyFrame()
    {
        Run("start", "touch bottom 10");
        Assert.Equal(0, Angle);
        Assert.Null(GameObject.Find("txtl"));
        Assert.Null(GameObject.Find("txtr"));
        Run("touch left 10");
        // Ten frames of a held left touch turn the line by 3.375 degrees.
        Assert.Equal(3.375, Angle, 3);
        Run("key right 10");
        // Ten frames of the right key take 20 degrees, two a frame: 3.375 - 20 wraps to 343.375.
        Assert.Equal(343.375, Angle, 3);
    }

    [Fact]
    public void Aiming_IsHeldBetween285And75AndABallShootsOnce()
    {
        Run("start", "touch left 200");
        // Held long enough, the aim stops at 75 to the left and at 285, that is -75, to the right.
        Assert.Equal(75, Angle, 3);
        Run("touch right 300");
        Assert.Equal(285, Angle, 3);
        Run("key right 5");
        Assert.Equal(285, Angle, 3);
        Run("shoot", "shoot");
        Vector2 force = Ball.GetComponent<Rigidbody2D>().force;
        // Only the first shot pushes, with 500 along the line at 285: x is about 482.96 and y
        // about 129.41.
        Assert.Equal(500 * Math.Cos(Math.PI / 12), force.x, 2);
        Assert.Equal(500 * Math.Sin(Math.PI / 12), force.y, 2);
    }

    [Fact]
    public void Shoot_PushesStraightUpAtAngleZeroAndSpinsTheBlackHoleBall()
    {
        // Unlocks ball 4 so that four rights can start with it.
        PlayerPrefs.SetInt("Ball4", 1);
        Run("right", "right", "right", "right", "start");
        Assert.Equal(0, Ball.GetComponent<ConstantForce2D>().torque);
        Run("shoot");
        Assert.Equal(0, Ball.GetComponent<Rigidbody2D>().force.x, 3);
        Assert.Equal(500, Ball.GetComponent<Rigidbody2D>().force.y, 3);
        Assert.Null(GameObject.Find("line"));
        Assert.Equal(200, Ball.GetComponent<ConstantForce2D>().torque);
        Run("enter UU");
        Assert.Equal(0, Ball.GetComponent<ConstantForce2D>().torque);
        Program.Load("menu");
        // The menu's new ball comes from the prefab, whose torque the game's copy never changed.
        Assert.Equal(200, Ball.GetComponent<ConstantForce2D>().torque);
    }

    [Fact]
    public void Contacts_PayScoreOrCostALife()
    {
        Run("start");
        GameObject first = Ball;
        Put(3);
        // Hitting an enemy plays "die", takes a life, from 20 to 19, makes a new ball and an
        // explosion, and lays the board again.
        Assert.Contains("sound die", Printed(() => Run("hit enemy")));
        Assert.Equal("19", Shown("txtLife"));
        Assert.NotSame(first, Ball);
        Assert.NotNull(GameObject.Find("ballexplode(Clone)"));
        Assert.Equal(5, Board().Select(o => o.transform.position.y).Distinct().Count());
        Put(2);
        Assert.Equal("sound bounce", Printed(() => Run("hit def")).Trim());
        Put(0);
        Put(1);
        // A coin adds one gold, from 25 to 26, and is stored; a life takes the lives from 19 back
        // to 20.
        Run("enter coin", "enter life");
        Assert.Equal(new[] { "26", "20" }, new[] { Shown("txtGold"), Shown("txtLife") });
        Assert.Equal(26, PlayerPrefs.GetInt("Gold"));
        // The bottom collider costs a life, and the top one scores a point.
        Run("enter BB", "enter UU");
        Assert.Equal(new[] { "1", "19" }, new[] { Shown("txtScore"), Shown("txtLife") });
    }

    [Fact]
    public void Bonuses_GoldballCoinPaysThreeAndScoreballGoalScoresTwo()
    {
        PlayerPrefs.SetInt("Ball1", 1);
        PlayerPrefs.SetInt("Ball2", 1);
        Run("right", "start");
        Put(0);
        Run("enter coin");
        // With the gold ball, one coin pays 3: 25 becomes 28.
        Assert.Equal("28", Shown("txtGold"));
        Assert.Equal(28, PlayerPrefs.GetInt("Gold"));
        Program.Load("menu");
        // The picked ball outlives the load, so one right moves from the gold ball to the score
        // ball, whose goal scores 2.
        Run("right", "start", "enter UU");
        Assert.Equal("2", Shown("txtScore"));
    }

    [Fact]
    public void LastLife_ShowsTheEndScreenKeepsTheBestScoreAndGoesAgainOrToTheMenu()
    {
        Run("start", "enter UU");
        // With a single life left, one bottom contact ends the game.
        GameManager.lives = 1;
        Run("enter BB");
        Assert.Null(Ball);
        Assert.NotNull(GameObject.Find("diepanel"));
        Run("again");
        Assert.Equal(new[] { "0", "20" }, new[] { Shown("txtScore"), Shown("txtLife") });
        GameManager.lives = 1;
        Run("enter BB", "menu");
        // The first game's score of 1 stays the top, because the second game ends at 0.
        Assert.Equal("TOP: 1", Shown("txtHiScore"));
        Assert.Equal("normball(Clone)", Ball.name);
    }

    [Fact]
    public void Wait_SwingsTheBarMovesItEachRoundAndPulsesThePrice()
    {
        Run("right");
        float alpha = GameObject.Find("txtUnlock").GetComponent<Text>().color.a;
        Run("wait 10");
        Assert.NotEqual(alpha, GameObject.Find("txtUnlock").GetComponent<Text>().color.a);
        // The dollar image pulses in step with the price label.
        Assert.Equal(GameObject.Find("txtUnlock").GetComponent<Text>().color.a, Alpha("dollar"));
        Run("left", "start");
        float x = GameObject.Find("bar").transform.position.x;
        Run("wait 1");
        // One frame moves the bar by 0.03 along x.
        Assert.Equal(0.03, Math.Abs(GameObject.Find("bar").transform.position.x - x), 3);
        x = GameObject.Find("bar").transform.position.x;
        Run("enter UU");
        // After a goal, the bar's move differs from a plain frame's, while it stays at y = -1.
        Assert.NotEqual(0.03, Math.Abs(GameObject.Find("bar").transform.position.x - x), 3);
        Assert.Equal(-1, GameObject.Find("bar").transform.position.y);
    }

    [Fact]
    public void Escape_InTheMenuQuits()
    {
        Run("escape");
        Assert.True(Program.quit);
    }

    [Fact]
    public void Spawner_LaysFiveRowsOfOneOrTwoOnTheGridWithOneCoinAndOneLifeAtMost()
    {
        Run("start");
        Spawner spawner = GameObject.Find("Spawner").GetComponent<Spawner>();
        // The layout is random, so many rounds are checked.
        for (int i = 0; i < 300; i++)
        {
            spawner.despawn();
            Assert.Empty(Board());
            spawner.spawn();
            Assert.True(GameObject.FindGameObjectsWithTag("coin").Length <= 1);
            Assert.True(GameObject.FindGameObjectsWithTag("life").Length <= 1);
            var rows = Board().GroupBy(o => o.transform.position.y).ToArray();
            Assert.Equal(5, rows.Length);
            foreach (var row in rows)
            {
                // Adding 2.5 turns x into a column from 0 to 5: x = -2.5 gives 0 and x = 2.5 gives
                // 5, and each must be a whole number within 1e-4.
                float[] columns = row.Select(o => o.transform.position.x + 2.5f).ToArray();
                Assert.InRange(columns.Length, 1, 2);
                Assert.Equal(columns.Length, columns.Distinct().Count());
                Assert.All(columns, c => Assert.True(c >= 0 && c <= 5 && Math.Abs(c - Math.Round(c)) < 1e-4));
            }
        }
    }
}
