/*
 * Maps each kind of in-game sound to the audio clip held in a matching public field of this
 * component. Other code asks for a sound by enum member through GetClip, and a field left unset
 * gives back null.
 */
using UnityEngine;

public class IngameMusicStore : MonoBehaviour {
	
	/// <summary>
	/// Each member has one field below and one case in GetClip; a member added here without a case
	/// falls to the default and gets gravityOff.
	/// </summary>
	public enum IngameSoundType {
		CLANK_0,
		CLANK_1,
		CLANK_2,
		CLANK_3,
		CLANK_4,
		ARMOR,
		LIFE,
		DEATH,
		LANTERN,
		COMBO,
		GOLDBAR_1,
		GOLDBAR_2,
		GOLDBAR_3,
		MAGNET,
		PURSE,
		BEER,
		HAMBURGER,
		FAN,
		GRAVITY_OFF
	}
	
	public AudioClip clank0;
	public AudioClip clank1;
	public AudioClip clank2;
	public AudioClip clank3;
	public AudioClip clank4;
	public AudioClip armor;
	public AudioClip life;
	public AudioClip death;
	public AudioClip lantern;
	public AudioClip combo;
	public AudioClip goldBar1;
	public AudioClip goldBar2;
	public AudioClip goldBar3;
	public AudioClip magnet;
	public AudioClip purse;
	public AudioClip beer;
	public AudioClip hamburger;
	public AudioClip fan;
	public AudioClip gravityOff;
	
	public AudioClip GetClip(IngameSoundType soundType) {
		switch (soundType) {
		case IngameSoundType.CLANK_0: return clank0;
		case IngameSoundType.CLANK_1: return clank1;
		case IngameSoundType.CLANK_2: return clank2;
		case IngameSoundType.CLANK_3: return clank3;
		case IngameSoundType.CLANK_4: return clank4;
		case IngameSoundType.ARMOR: return armor;
		case IngameSoundType.LIFE: return life;
		case IngameSoundType.DEATH: return death;
		case IngameSoundType.LANTERN: return lantern;
		case IngameSoundType.COMBO: return combo;
		case IngameSoundType.GOLDBAR_1: return goldBar1;
		case IngameSoundType.GOLDBAR_2: return goldBar2;
		case IngameSoundType.GOLDBAR_3: return goldBar3;
		case IngameSoundType.MAGNET: return magnet;
		case IngameSoundType.PURSE: return purse;
		case IngameSoundType.BEER: return beer;
		case IngameSoundType.HAMBURGER: return hamburger;
		case IngameSoundType.FAN: return fan;
		// GRAVITY_OFF has no case of its own: it and any integer cast to the enum that names no
		// member land here.
		default: return gravityOff;
		}
	}
}
