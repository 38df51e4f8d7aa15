/*
 * Keeps LevelManager.Win counting the matching players inside this goal trigger. Entering adds one
 * and leaving subtracts one, but only for the player whose LR matches isLeft.
 */
using UnityEngine.Events;
using Object = UnityEngine.Object;
using UnityEngine;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
public class Victory_Point : MonoBehaviour
{
    public bool isLeft;

    private LevelManager lvlManager;

    private void Awake()
    {
        lvlManager = FindObjectOfType<LevelManager>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Enter and exit use the same test, so Win returns to its earlier value when the player
        // leaves; any other collider is ignored.
        if (other.TryGetComponent(out PlayerBehaviour player))
            if (isLeft && player.LR == "L")
                lvlManager.Win += 1;
            else if (!isLeft && player.LR == "R")
                lvlManager.Win += 1;
    }
    
    private void OnTriggerExit(Collider other)
    {
        if (other.TryGetComponent(out PlayerBehaviour player))
            if (isLeft && player.LR == "L")
                lvlManager.Win -= 1;
            else if (!isLeft && player.LR == "R")
                lvlManager.Win -= 1;

    }
}
