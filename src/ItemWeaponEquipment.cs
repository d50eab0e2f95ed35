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
		//ifweholdthisitemasfirstpersonitemthisisourself
		else
		{character=transform.GetComponent<CharacterSystem>();
		}
		//Settheitemdamagetoourcharacter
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
			GameObject mtemp=(GameObject)Instantiate(MuzzleFX,transform.position,transform.rotation);
			// Parented so the flash follows the moving weapon; each copy lives two seconds, so
			// fast firing overlaps several.
			mtemp.transform.parent=transform;
			Destroy(mtemp,2);
		}
		//shootoursuperclass
		base.Action();
		
	}
}
