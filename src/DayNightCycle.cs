/*
 * Holds only the day time as a public float; nothing here changes it.
 */
using UnityEngine;

public class DayNightCycle : MonoBehaviour
{

	public float Timer;
}
