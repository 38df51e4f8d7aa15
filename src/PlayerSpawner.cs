/*
 * Spawns the player prefab at this object's position and sets its side before PlayerInit, so the
 * new player reads the matching L_ or R_ move action.
 */
using UnityEngine.InputSystem.UI;
using UnityEngine.InputSystem;
using UnityEngine;

public class PlayerSpawner : MonoBehaviour
{
    public bool       isLeft;
    public GameObject player;
    private GameObject newPlayer;

    private void Awake()
    {
        if (!player)
            Debug.LogError("no player prefab found");
        newPlayer = Instantiate(player, transform.position, Quaternion.identity);
        PlayerBehaviour pl = newPlayer.GetComponent<PlayerBehaviour>();
        pl.LR = isLeft ? "L" : "R";
        pl.PlayerInit();
    }

}
