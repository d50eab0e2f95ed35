/*
 * Keeps health, food and water as unbounded counters that eating, drinking and damage only add to
 * or subtract from; Start finds the scene's GameManager.
 */
using UnityEngine;

public class CharacterSystem : MonoBehaviour
{

	public int Health = 100;
	public int Food = 100;
	public int Water = 100;
	public AudioClip[] DamageSound;
	public GameManager gameManager;

	void Start ()
	{
		gameManager = (GameManager)FindObjectOfType(typeof(GameManager));
	}

	public void Eating (int food)
	{
		Food += food;
	}

	public void Drinking (int water)
	{
		Water += water;
	}

	// A negative damage heals.
	public void ApplyDamage (int damage, Vector3 direction, string attackerID)
	{
		Health -= damage;
	}
}
