/*
 * Keeps one GameManager object alive across scene loads and holds the shared PlayerInput, the
 * master volume and the pause state. Pausing stops scaled game time by setting the time scale to
 * zero, and a second call restores it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using UnityEngine.Audio;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Utilities;

[RequireComponent(typeof(ControlsManager))]
[RequireComponent(typeof(AudioListener))]
[RequireComponent(typeof(PlayerInput))]
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Single instance kept across scene loads; a later duplicate destroys its own object.
    /// </summary>
    private static GameManager _inst;
    public static PlayerInput playerInput;

    [SerializeField] private AudioMixer mixer;
    public bool IsPaused { get; private set; }

    private void Awake()
    {
        if (_inst == null)
        {
            _inst = this;
            playerInput = GetComponent<PlayerInput>();
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        

        IsPaused = false;
    }

    public static void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }

    /// <summary>
    /// The volume runs from 0 to 1 and maps to decibels: 0.5 gives -30 dB, and anything outside 0
    /// to 1 is clamped to -60 or 0.
    /// </summary>
    public void SetVolume(float volume)
    {
        mixer.SetFloat("MasterVol", Mathf.Lerp(-60f, 0f, volume));
    }

    /// <summary>
    /// Each call flips the state, so one handler can serve both pausing and resuming.
    /// </summary>
    public void Pause()
    {
        // pause
        if (!IsPaused)
        {
            Time.timeScale = 0;
            IsPaused = true;
        }
        // unpause
        else
        {
            Time.timeScale = 1;
            IsPaused = false;
        }
    }

    public void Quit()
    {
        Application.Quit();
    }
}
