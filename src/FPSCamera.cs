/*
 * An empty component that adds nothing beyond MonoBehaviour.
 */
using UnityEngine;

public class FPSCamera : MonoBehaviour
{
}
