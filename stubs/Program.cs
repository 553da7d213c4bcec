// Stand-in for the Unity player: plays from scene 0 on, a frame a line of standard input.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

SceneManager.LoadScene(0);
for (string line; !Application.quit && (line = System.Console.ReadLine()) != null; )
{
    var ui = Object.FindObjectOfType<UIManager>();
    // Buttons are pressed by typed words, before that line's frame and only while shown or
    // interactable; Unity fires a Button's onClick from pointer or submit events.
    System.Action click = line switch
    {
        "open" when Object.FindObjectOfType<Player>(true).openPortalButton.activeSelf => ui.OpenPortal,
        "next" when ui.nextLevelButton.interactable => ui.NextLevel,
        "restart" => ui.Restart,
        "exit" => ui.Exit,
        _ => null
    };
    click?.Invoke();
    Engine.Frame(System.Enum.GetValues<KeyCode>().Where(k => line.Split(' ').Contains(k.ToString().ToLower())).ToArray());
    var p = Object.FindObjectOfType<Player>(true);
    var t = p.transform;
    var anim = p.GetComponent<Animator>();
    var gm = Object.FindObjectOfType<GameManager>();
    ui = Object.FindObjectOfType<UIManager>();
    System.Console.WriteLine($"{SceneManager.GetActiveScene().name} x {t.position.x:0.0} y {t.position.y:0.0} {(t.localScale.x > 0 ? "right" : "left")}"
        + $"{(anim.GetBool("Run") ? " Run" : "")}{(anim.GetBool("Jump") ? " Jump" : "")}"
        + $"{(p.leavesSound.isPlaying ? " leaves" : p.snowSound.isPlaying ? " snow" : "")} | {gm.coinText.text} | portal {gm.portal.activeSelf}"
        + $" | button {p.openPortalButton.activeSelf} | {(ui.gameOverPanel.activeSelf ? ui.gameOverText.text + " | " : "")}saw {Object.FindObjectOfType<Saw>().transform.eulerAngles.z}");
}
