// example/: the scenes "menu" and "game" and the prefabs, built in code as Unity's editor would hold them,
// with just the objects, names, tags and wired fields that the scripts in src/ use. No art: texts are placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder makes objects whose constructor puts them straight into the scene list; LoadScene
/// clears that list and then calls the matching builder.
/// </summary>
static class Scenes
{
    /// <summary>
    /// The order here gives the index that the menu's description, lock and price arrays share, and
    /// each name is also the prefab path "Prefabs/" plus that name.
    /// </summary>
    static readonly string[] ballnames = { "normball", "goldball", "scoreball", "goatball", "blackholeball" };
    /// <summary>
    /// Made once in Register and handed to every load of a scene, so each load shares the same
    /// prefab objects even though they are off the scene list; the obstacle indices are 0 coin, 1
    /// life, 2 block, 3 enemy, 4 wall.
    /// </summary>
    static GameObject[] balls, obstacles;

    /// <summary>Makes the prefabs and registers the scenes; the first scene load clears the prefabs from the scene.</summary>
    public static void Register()
    {
        // A single particle system is shared by all five balls as their ballexplode.
        ParticleSystem explode = new GameObject("ballexplode").AddComponent<ParticleSystem>();
        balls = ballnames.Select(name => Ball(name, explode)).ToArray();
        obstacles = new[] { Item("coin", "coin", 0, 0), Item("life", "life", 0, 0), Item("block", "def", 0, 0), Item("enemy", "enemy", 0, 0), Item("wall", "def", 0, 0) };
        SceneManager.scenes["menu"] = Menu;
        SceneManager.scenes["game"] = Game;
    }

    static GameObject Ball(string name, ParticleSystem explode)
    {
        // The ball sits at (0, -4); its "line" child is made at (0, -3.5), half a unit above it.
        GameObject ball = Make(name, 0, -4);
        ball.tag = "player";
        ballScript script = ball.AddComponent<ballScript>();
        script.ballspeed = 5;
        script.ballexplode = explode;
        script.die = new AudioClip { name = "die" };
        script.coin = new AudioClip { name = "coin" };
        script.win = new AudioClip { name = "win" };
        script.bounce = new AudioClip { name = "bounce" };
        script.baa = new AudioClip { name = "baa" };
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<AudioSource>().volume = 0.5f;
        // Only the black hole ball gets a ConstantForce2D, with a torque of 200.
        if (name == "blackholeball")
            ball.AddComponent<ConstantForce2D>().torque = 200;
        Make("line", 0, -3.5f, ball.transform);
        Resources.assets["Prefabs/" + name] = ball;
        return ball;
    }

    static void Menu()
    {
        Make("Main Camera", 0, 0).AddComponent<CameraScript>();
        menuManager menu = Make("menumgr", 0, 0).AddComponent<menuManager>();
        menu.balls = balls;
        menu.ballsdesc = new[] { "Normal ball", "Gold ball: 3 gold a coin", "Score ball: 2 points a goal", "Goat ball: 3 gold, 2 points", "Black hole ball: it spins" };
        // Index-aligned with balls: only the first ball starts unlocked, and prices run from 0 to
        // 100 in steps of 25.
        menu.isLocked = new[] { false, true, true, true, true };
        menu.price = new[] { 0, 25, 50, 75, 100 };
        // The description label is wired into the field named txtScore.
        menu.txtScore = Label("txtDesc", 0, 1.5f);
        menu.txtGold = Label("txtGold", -2, 4.5f);
        menu.txtHiScore = Label("txtHiScore", 0, 4.5f);
        Clickable<changeBallScript>("btnLeft", -2, -0.2f);
        Clickable<changeBallScript>("btnRight", 2, -0.2f);
        changeBallScript unlock = Clickable<changeBallScript>("btnUnlock", 0, -2);
        menu.btnUnlock = unlock.GetComponent<Button>();
        // The unlock button starts off and the dollar image starts see-through, with an alpha of
        // 0.
        menu.btnUnlock.interactable = false;
        menu.dollarCost = Make("dollar", -1, -2).AddComponent<Image>();
        menu.dollarCost.color = new Color(1, 1, 1, 0);
        // The price label is a child of the unlock button and pulses through textflash, which is
        // wired to the same dollar image.
        Text price = Label("txtUnlock", 0, -2, unlock.transform);
        price.color = new Color(1, 1, 1, 0.6f);
        textflash flash = price.gameObject.AddComponent<textflash>();
        flash.dlrcost = menu.dollarCost;
        menu.startBtn = Clickable<startScript>("btnStart", 0, -3.5f).GetComponent<Button>();
        MuteButton();
    }

    static void Game()
    {
        Make("Main Camera", 0, 0).AddComponent<CameraScript>();
        Make("GameManager", 0, 0).AddComponent<GameManager>();
        Make("Spawner", 0, 0).AddComponent<Spawner>().obstacles = obstacles;
        GameObject bar = Make("bar", 0, -1);
        bar.AddComponent<BarMove>();
        bar.AddComponent<movebar>();
        Label("txtScore", -2, 4.5f);
        Label("txtLife", 0, 4.5f);
        Label("txtGold", 2, 4.5f);
        Label("txtl", -1.5f, -3).text = "< touch to aim";
        Label("txtr", 1.5f, -3).text = "touch to aim >";
        Clickable<btnShoot>("btnShoot", 0, -4.6f);
        btnPause pause = Make("btnPause", -2.3f, 4.5f).AddComponent<btnPause>();
        pause.diepanel = Make("diepanel", 0, 0, pause.transform);
        // Hidden, so every child is inactive through the hierarchy and Find cannot reach btnAgain
        // or btnMenu until the panel is shown.
        pause.diepanel.SetActive(false);
        Label("txtGameOver", 0, 1, pause.diepanel.transform).text = "GAME OVER";
        Clickable<startScript>("btnAgain", 0, -1, pause.diepanel.transform);
        // No script sits on this button; Program's "menu" command handles its click.
        Make("btnMenu", 0, -2, pause.diepanel.transform).AddComponent<Button>();
        // Untagged colliders below and above the play area, which a contact can find only by name.
        Item("BB", "Untagged", 0, -5.5f);
        Item("UU", "Untagged", 0, 3);
        MuteButton();
    }

    static void MuteButton()
    {
        mutescript mute = Clickable<mutescript>("btnMute", 2.3f, 4.5f);
        // The unmute image starts see-through, with an alpha of 0.
        Make("unmute", 2.3f, 4.5f, mute.transform).AddComponent<Image>().color = new Color(1, 1, 1, 0);
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject o = new GameObject(name);
        // The parent is set before the position, so the position is stored as an offset: the line
        // at -3.5 under a ball at -4 keeps 0.5.
        o.transform.parent = parent;
        o.transform.position = new Vector2(x, y);
        return o;
    }

    static GameObject Item(string name, string tag, float x, float y)
    {
        GameObject item = Make(name, x, y);
        item.tag = tag;
        // The collider lets Contact accept the item.
        item.AddComponent<Collider2D>();
        return item;
    }

    static Text Label(string name, float x, float y, Transform parent = null) => Make(name, x, y, parent).AddComponent<Text>();

    static T Clickable<T>(string name, float x, float y, Transform parent = null) where T : MonoBehaviour, new()
    {
        GameObject button = Make(name, x, y, parent);
        button.AddComponent<Button>();
        return button.AddComponent<T>();
    }
}
