/*
 * Tracks the level's win count and starts the victory sequence once. It also passes presses of the
 * Pause input action to the persistent GameManager.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class LevelManager : MonoBehaviour
{
    private GameManager gameManager;

    private InputAction _PauseAction;
    public bool GameRunning { get; private set; }

    public HUD hud;

    private int spotWin = 0;
    private bool won;
    public int Win
    {
        get { return spotWin; }
        set {
            spotWin = value;
            // Only the exact value 2 triggers victory, and only the first time.
            if (spotWin == 2 && !won)
            {
                Victory();
            }
        }
    }

    private void Awake()
    {

        // A GameManager must already exist, or the next line throws.
        gameManager = FindObjectOfType<GameManager>();
        GameRunning = false;
        _PauseAction = gameManager.GetComponent<PlayerInput>().actions["Pause"];
        // The handler is attached to an action owned by the persistent GameManager, so it would
        // outlive this level unless removed in OnDestroy.
        _PauseAction.started += Pause;
    }


    public void Victory()
    {
        Debug.Log("Victory");
        GameRunning = false;
        won = true;
        hud.Victory();
    }

    public void Pause(InputAction.CallbackContext ctx)
    {
        gameManager.Pause();
    }

    private void OnDestroy()
    {
        // Without this, a destroyed LevelManager would still receive Pause presses after a scene
        // change.
        _PauseAction.started -= Pause;
    }
}
