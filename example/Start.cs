// The start: does Unity's part, building the two scenes and playing a frame a line (see README).
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// With no argument the scheme is PC_QWERTY; the tests pass an empty string, which leaves args
// empty.
var scheme = args.FirstOrDefault() ?? "PC_QWERTY";
// Each line is an action name followed by its keys, and the key order matters because ReadValue
// maps the first four keys to up, down, left and right.
var bindings = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "bindings.txt")).Select(l => l.Split(' ')).ToArray();
var mixer = new AudioMixer();
GameObject homeMenu = null;

SceneManager.scenes["MainMenu"] = () =>
{
    var manager = new GameObject("GameManager");
    // The mixer goes into GameManager's non-public field before any Awake, because LoadPending
    // wakes the new objects only after this builder returns.
    typeof(GameManager).GetField("mixer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager.AddComponent<GameManager>(), mixer);
    var input = manager.GetComponent<PlayerInput>();
    input.actions = bindings.ToDictionary(b => b[0], b => new InputAction { keys = b[1..] });
    input.currentControlScheme = scheme;
    var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
    menu.azerty = new GameObject("AZERTY");
    menu.qwerty = new GameObject("QWERTY");
    homeMenu = new GameObject("HomeMenu");
};
SceneManager.scenes["PuzzleFish"] = () =>
{
    var hud = new GameObject("HUD").AddComponent<HUD>();
    hud.victoryImg = hud.gameObject.AddComponent<Image>();
    new GameObject("LevelManager").AddComponent<LevelManager>().hud = hud;
    var player = new GameObject("Player");
    player.AddComponent<PlayerBehaviour>();
    player.SetActive(false);
    // Side -1 puts the left spawner at x -1 and its goal at x -3, and side 1 puts the right ones
    // at 1 and 3.
    foreach (var side in new[] { -1, 1 })
    {
        var name = side < 0 ? "Left" : "Right";
        var spawner = new GameObject(name + "Spawner").AddComponent<PlayerSpawner>();
        (spawner.isLeft, spawner.player, spawner.transform.position) = (side < 0, player, new(side, 0));
        var goal = new GameObject(name + "Goal").AddComponent<Victory_Point>();
        (goal.isLeft, goal.transform.position) = (side < 0, new(3 * side, 0));
    }
};

SceneManager.LoadScene("MainMenu");
// LoadScene only records the name, so this call builds the menu before the first input line is
// read.
SceneManager.LoadPending();
for (string line; (line = Console.ReadLine()) != null;)
{
    // The same words then become the held keys, so an empty line releases every key and a
    // command's words are held too.
    var words = line.Split(' ');
    var menu = GameObject.FindObjectOfType<MainMenu>();
    if (words[0] == "HomeMenu")
        homeMenu.SetActive(words[1] == "on");
    else if (menu && words[0] is "SetVolume" or "SetGamma" or "Quit")
        typeof(MainMenu).GetMethod(words[0]).Invoke(menu, words[0] == "Quit" ? null : new[] { new Slider { value = float.Parse(words[1]) } });
    Keyboard.Hold(words);
    Engine.Frame(0.1f);
    // Active objects are listed in creation order, and a player shows its LR value, position and
    // material values in place of its name.
    var shown = GameObject.all.Where(o => o.activeSelf).Select(o => o.GetComponent<PlayerBehaviour>() is { } p
        ? $"{p.LR}({o.transform.position} {string.Join(" ", p.GetComponent<MeshRenderer>().material.values.Values)})" : o.name);
    var alpha = GameObject.FindObjectOfType<HUD>()?.victoryImg.color.a.ToString("0.##") ?? "-";
    Console.WriteLine($"{string.Join(" ", shown)} | alpha {alpha} | time {Time.timeScale} | MasterVol {mixer.values.GetValueOrDefault("MasterVol")} | gamma {Shader.globals.GetValueOrDefault("_Gamma")}");
}
