/*
 * Runs the home menu: it binds the shared "Space" action to load the PuzzleFish scene, shows the
 * hint object for the current keyboard layout, and passes quit, gamma and volume changes from UI
 * controls on. Awake reads GameManager.playerInput, so that field must already be set when this
 * menu wakes.
 */
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    public GameObject azerty;
    public GameObject     qwerty;
    private GameManager     gameManager;

    private PlayerInput playerInput;
    private InputAction space;

    void Awake()
    {
        gameManager = FindObjectOfType<GameManager>();
        playerInput = GameManager.playerInput;

        // The action lives on the persistent manager, so OnDestroy removes the handler.
        space = playerInput.actions["Space"];
        space.started += Play;
    }

    private void Update()
    {
        // Exactly one of the two hints is active each frame; any scheme name other than PC_AZERTY,
        // or none, shows the QWERTY hint.
        azerty.SetActive(playerInput.currentControlScheme == "PC_AZERTY");
        qwerty.SetActive(playerInput.currentControlScheme != "PC_AZERTY");
    }

    public void Play(InputAction.CallbackContext ctx)
    {
        // GameObject.Find only sees active objects, so Space starts the game only while HomeMenu
        // is shown.
        if (GameObject.Find("HomeMenu"))
            GameManager.LoadScene("PuzzleFish");
    }

    public void Quit() 
    {  
        gameManager.Quit();
    }

    public void SetGamma(Slider slider) 
    {
        // A global shader property, so every material reading _Gamma gets the slider value at
        // once.
        Shader.SetGlobalFloat("_Gamma", slider.value);
    }

    public void SetVolume(Slider slider) 
    {  
        gameManager.SetVolume(slider.value);
    }

    private void OnDestroy()
    {
        space.started -= Play;
    }


}
