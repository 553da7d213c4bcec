// Stand-in for Unity's scene manager, with the two scenes built in code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.SceneManagement;

public record struct Scene(int buildIndex, string name);

public static class SceneManager
{
    static string[] names = { "Forest", "Snow" };
    internal static List<GameObject> objects;
    static Scene active;

    internal static IEnumerable<T> Find<T>(bool includeInactive = false) => objects.Where(g => includeInactive || g.activeSelf).SelectMany(g => g.components).OfType<T>();
    public static Scene GetActiveScene() => active;
    /// <summary>
    /// The index is ignored and the active scene comes back, whereas Unity returns the loaded scene
    /// at that index.
    /// </summary>
    public static Scene GetSceneAt(int index) => active;
    public static void LoadScene(string name) => LoadScene(System.Array.IndexOf(names, name));

    /// <summary>
    /// Both scenes get the same objects, and the load and every Start finish before this returns,
    /// whereas Unity completes a load on a later frame.
    /// </summary>
    public static void LoadScene(int buildIndex)
    {
        objects = new();
        active = new(buildIndex, names[buildIndex]);
        var ground = Body("ground", 0, false, null, -0.5f);
        ground.layer = 8;
        ground.GetComponent<Collider2D>().size = new(100, 1);
        var player = Body("Player", 0, false);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        var p = player.AddComponent<Player>();
        p.speed = 5;
        p.jumpForce = 6;
        p.feetPos = player.transform;
        p.checkRadius = 0.6f;
        p.whatIsGround.value = 1 << 8;
        p.jumpSound = player.AddComponent<AudioSource>();
        p.coinSound = player.AddComponent<AudioSource>();
        p.leavesSound = player.AddComponent<AudioSource>();
        p.snowSound = player.AddComponent<AudioSource>();
        p.openPortalButton = new GameObject("openPortalButton") { activeSelf = false };
        Body("coin", 2, true, "Coin").AddComponent<Coin>();
        Body("coin", 4, true, "Coin").AddComponent<Coin>();
        Body("saw", 9, true, "Enemy").AddComponent<Saw>();
        var canvas = new GameObject("Canvas");
        var gm = canvas.AddComponent<GameManager>();
        gm.portal = Body("portal", -3, true);
        gm.coinText = canvas.AddComponent<Text>();
        var ui = canvas.AddComponent<UIManager>();
        ui.gameOverPanel = new GameObject("gameOverPanel");
        ui.gameOverText = ui.gameOverPanel.AddComponent<Text>();
        ui.nextLevelButton = ui.gameOverPanel.AddComponent<Button>();
        Find<MonoBehaviour>().ToList().ForEach(s => s.Send("Start"));
    }

    static GameObject Body(string name, float x, bool isTrigger, string tag = null, float y = 0.5f)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new(x, y, 0);
        g.AddComponent<Collider2D>().isTrigger = isTrigger;
        return g;
    }
}
