/*
 * Declares an empty MonoBehaviour component with no fields or messages.
 */
using UnityEngine;

public class ControlsManager : MonoBehaviour
{
}
