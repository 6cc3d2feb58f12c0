/*
 * Keeps the textures assigned in the inspector for die faces, die skins and menu buttons. At Awake
 * it groups the skin textures into six packs of five DieColor entries, each pairing a texture with
 * a fixed string name. Each getter hands back its pack array. The packs stay null until Awake has
 * run, so callers must fetch them after that. Every pack is ordered red, green, blue, orange,
 * purple, except the swirl pack, which puts the plain swirl texture fourth, where orange would be.
 */
using UnityEngine;

public class MenuTextureController : MonoBehaviour {

	//used to connect the variables to the correct files in the inspector
	public Texture white;
	public Texture fourSidedButton;
	public Texture sixSidedButton;
	public Texture eightSidedButton;
	public Texture tenSidedButton;
	public Texture twelveSidedButton;
	public Texture twentySidedButton;
	public Texture bombButton;
	public Texture fourSideNumbers;
	public Texture eightSideNumbers;
	public Texture tenSideNumbers;
	public Texture twelveSideNumbers;
	public Texture twentySideNumbers;
	public Texture stoneBlue;
	public Texture stoneGreen;
	public Texture stonePurple;
	public Texture stoneRed;
	public Texture stoneOrange;
	public Texture swirl;
	public Texture swirlBlue;
	public Texture swirlGreen;
	public Texture swirlPurple;
	public Texture swirlRed;
	public Texture foggyBlue;
	public Texture foggyGreen;
	public Texture foggyOrange;
	public Texture foggyPurple;
	public Texture foggyRed;
	public Texture leatherBlue;
	public Texture leatherGreen;
	public Texture leatherOrange;
	public Texture leatherPurple;
	public Texture leatherRed;
	public Texture leopardBlue;
	public Texture leopardGreen;
	public Texture leopardOrange;
	public Texture leopardPurple;
	public Texture leopardRed;
	public Texture muddyBlue;
	public Texture muddyGreen;
	public Texture muddyOrange;
	public Texture muddyPurple;
	public Texture muddyRed;
	/// <summary>
	/// Built in Awake and never reassigned afterwards.
	/// </summary>
	private DieColor[] leopardPack;
	private DieColor[] mudPack;
	private DieColor[] swirlPack;
	private DieColor[] stonePack;
	private DieColor[] leatherPack;
	private DieColor[] fogPack;

	public Texture tutorialFinger;
	public Texture blankButtonWide;
	public Texture backButton;
	public Texture blankButton;
	public Texture selected;

	//instantiates the color objects
	void Awake () {
		// Each DieColor captures the texture reference held by the field at this moment.
		// Reassigning a field later leaves the packs unchanged, and a field left empty in the
		// inspector gives an entry with a null texture.
		leopardPack = new DieColor[] {new DieColor(leopardRed,"leopardRed"),
			new DieColor (leopardGreen, "leopardGreen"), new DieColor (leopardBlue, "leopardBlue"),
			new DieColor (leopardOrange, "leopardOrange"), new DieColor (leopardPurple, "leopardPurple")};
		swirlPack = new DieColor[] {new DieColor(swirlRed,"swirlRed"), 
			new DieColor(swirlGreen, "swirlGreen"), new DieColor(swirlBlue, "swirlBlue"), 
			new DieColor(swirl, "swirl"), new DieColor(swirlPurple, "swirlPurple")};
		stonePack = new DieColor[] {new DieColor(stoneRed, "stoneRed"), new DieColor(stoneGreen, "stoneGreen"),
			new DieColor(stoneBlue, "stoneBlue"), new DieColor(stoneOrange, "stoneOrange"),
			new DieColor(stonePurple, "stonePurple")};
		mudPack = new DieColor[] {new DieColor(muddyRed, "muddyRed"), new DieColor(muddyGreen, "muddyGreen"),
			new DieColor(muddyBlue, "muddyBlue"), new DieColor(muddyOrange, "muddyOrange"), 
			new DieColor(muddyPurple, "muddyPurple") };
		fogPack = new DieColor[] {new DieColor(foggyRed, "foggyRed"), new DieColor(foggyGreen, "foggyGreen"),
			new DieColor(foggyBlue, "foggyBlue"), new DieColor(foggyOrange, "foggyOrange"),
			new DieColor(foggyPurple, "foggyPurple") };
		leatherPack = new DieColor[] {new DieColor(leatherRed, "leatherRed"), new DieColor(leatherGreen, "leatherGreen"),
			new DieColor(leatherBlue, "leatherBlue"), new DieColor(leatherOrange, "leatherOrange"),
			new DieColor(leatherPurple, "leatherPurple") };
	}

	//a nested struct to fasciliate things
	public struct DieColor
	{
		/// <summary>
		/// Both fields are private and have only getters, so an entry never changes after
		/// construction. Being a struct, it is copied by value when read out of the array.
		/// </summary>
		private Texture color;
		private string name;
		public DieColor(Texture color,string name){
			this.color=color;
			this.name=name;
		}
		public Texture GetColor(){
			return color;
		}
		public string GetName(){
			return name;
		}
	}

	//getters for colors
	public DieColor[] GetLeopardPack(){
		// Returns the internal array itself rather than a copy. Arrays are reference types, so an
		// element a caller replaces is seen by every other caller and by later calls.
		return leopardPack;
	}
	public DieColor[] GetMudPack(){
		return mudPack;
	}
	public DieColor[] GetSwirlPack(){
		return swirlPack;
	}
	public DieColor[] GetStonePack(){
		return stonePack;
	}
	public DieColor[] GetLeatherPack(){
		return leatherPack;
	}
	public DieColor[] GetFogPack(){
		return fogPack;
	}
}
