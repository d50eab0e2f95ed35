using UnityEngine;

/// <summary>
/// Start fetches this AudioSource, so Unity adds one if missing.
/// </summary>
[RequireComponent (typeof (AudioSource))]

public class ItemWeaponEquipment : ItemEquipment
{
	private CharacterSystem character;
	public GameObject MuzzleFX;
	AudioSource audioSource;
	public AudioClip SoundFire;
	public AudioClip[] DamageSound;
	void Start () {
	audioSource = GetComponent<AudioSource>();
		//If we have the TPSCharacter
		if(transform.root)
		{character=transform.root.GetComponent<CharacterSystem>();
		}
		//If we hold this item as first person item this is ourself
		else
		{character=transform.GetComponent<CharacterSystem>();
		}
		//Set the item damage to our character
		if(character)
		{character.DamageSound = DamageSound;
		}
	}
	
	public override void Action()
	{
			
			
			// Play sound fire
		if (audioSource&&SoundFire) audioSource.PlayOneShot(SoundFire);
	
		//If there's particle effect as muzzle flash
		if(MuzzleFX)
		{
			GameObject muzzleFlash=(GameObject)Instantiate(MuzzleFX,transform.position,transform.rotation);
			// Parented so the flash follows the moving weapon; each copy lives two seconds, so
			// fast firing overlaps several.
			muzzleFlash.transform.parent=transform;
			Destroy(muzzleFlash,2);
		}
		//Shoot our superclass
		base.Action();
		
	}
}
