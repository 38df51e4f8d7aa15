/*
 * Moves one player's character from its side's move action and feeds that motion to its material's
 * shader. PlayerSpawner sets LR and then calls PlayerInit, which must come before the first Update
 * because Update uses the action, controller and material it caches.
 */
using UnityEngine.InputSystem;
using System.Diagnostics;
using UnityEngine;



[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(MeshRenderer))]
public class PlayerBehaviour : MonoBehaviour
{
    [HideInInspector]
    public          string LR = "";
    public          float movementSpeed = 10f;
    public          float smoothAcceleration = 0.5f;
    public          float maxSpeed = 100f;
    private         PlayerInput playerInput;
    private         InputAction _Move;
    private         Material mat;

    private CharacterController controller;
    private Vector2     movInput;
    private Vector2     direction;
    private Vector2     trailDir;
    private Vector2     refTrail;
    private float       refVelocity;
    private float       velocity;

    public void         PlayerInit()
    {
        controller  = GetComponent<CharacterController>();
        mat         = GetComponent<MeshRenderer>().material;
        playerInput = GameManager.playerInput;
        if (LR == "" || LR == null)
            UnityEngine.Debug.LogError("Doesn't know if the player is left or right");
        // LR "L" selects L_Move and "R" selects R_Move, so both players can share one PlayerInput.
        _Move = playerInput.actions[LR+"_Move"];
        if (_Move == null)
            UnityEngine.Debug.LogError("Move is null");
    }

    private void Update()
    {
        Move();

        //Shaders effect
        trailDir = Vector2.SmoothDamp(trailDir, direction, ref refTrail, smoothAcceleration, 1f);
        // trailDir chases direction over about smoothAcceleration seconds and changes by at most 1
        // per second, giving the shader a lagging trail.
        mat.SetVector("_Velocity", new Vector4(trailDir.x, trailDir.y));

        // Same for both sides
        mat.SetFloat("_Rotation", Vector2.SignedAngle(Vector2.up, direction));
    }

    private void Move()
    {
        movInput = _Move.ReadValue<Vector2>();

        // The Lerp fraction comes from a SmoothDamp that restarts at 0 each frame, with its speed
        // kept in refVelocity; with a fraction of 0.1 and movementSpeed 10, velocity goes 0, 1,
        // 1.9.
        velocity = Mathf.Lerp(velocity, movementSpeed, Mathf.SmoothDamp(0, 1, ref refVelocity, smoothAcceleration, maxSpeed));
        // direction is this frame's displacement, not a unit vector, so it is zero with no input.
        direction = movInput * velocity * Time.deltaTime;
        controller.Move(direction);
    }

}
