using UnityEngine;

/**
 * All dice controllers extend this class
 */
public class DieController : MonoBehaviour {

	AudioSource source;
	public AudioClip[] dieOnDie;
	int dieSound;
	
	/** 
		The number achieved by rolling the die
	*/
	protected int numberAchieved;
	
	/**
		The number of sides on the die
	*/
	protected int numberSides;
	
	/**
		The type of die - /"fourSided/" "sixSided/", etc.
	*/
	protected string sides;
	
	/**
		The color of the dice, which uses the texture name for textures
	*/
	protected string colorOfDie;
	
	/**
		The original position, used to return the die to its original spot after the toss
	*/
	protected Vector3 originalPosition;
	
	/**
		The original rotation, used to return the die to its original spot after the toss
	*/
	protected Quaternion originalRotation;
	
	/**
		Whether the die is locked. If locked, do not use
	*/
	protected bool locked;
	
	
	/**
		The game object "TextureController" that gets textures from /"Resources/"
	*/
	MenuTextureController textures;
	
	
	/**
		The symbol that represents the die. Symbol is assigned to the die's parent.
	*/
	GameObject symbol;



	void Awake () {
		colorOfDie = "leopardBlue";
		source = GetComponent<AudioSource> ();
		textures = GameObject.Find ("TextureController").GetComponent<MenuTextureController> ();		
		locked = false;
	}
	
	/**
	 * Sets the locked value of the die.
	 */
	public void SetLocked (bool lockedIn) {
		locked = lockedIn;	
		gameObject.rigidbody.isKinematic = locked;
		if (!locked) {
			DestroySymbol ();
		}	
	}
	
	
	/**
	 * Gets whether the die is lockedIn.
	 */
	public bool IsLocked () {
		return locked;
	}
	
	/**
	 * Assigns the original position and rotation to be the current position and rotation of the die.
	 */
	public void SetOriginalPlacement () {
		originalPosition = gameObject.transform.position;
		originalRotation = gameObject.transform.rotation;
	}
	
	/**
	 * Places the die back to its original position and rotation.
	 */
	public void ReturnToOriginalPlacement () {	
		gameObject.transform.rotation = originalRotation;
		gameObject.transform.position = originalPosition;
	}
	
	
	/**
	 * Gets the number achieved.
	 */
	public int GetNumberAchieved () {
		return numberAchieved;
	}
	
	
	/**
	 * Gets the number sides.
	 */
	public int GetNumberSides () {
		return numberSides;
	}
	
	
	/**
	 * Sets the color of the dice. (Corresponds to solid textures in the /"Resources\/" folder.)
	 */
	public void SetDieColor (string colorOfDie) {
		this.colorOfDie = colorOfDie;
	}
	
	
	/**
	 * Gets the color of the dice. (Corresponds to solid textures in the /"Resources\/" folder.)
	 */
	public string GetDieColor () {
		return colorOfDie;
	}



	/**
		Gets the sides as string
	*/
	public string GetSidesAsString () {		
		return sides;
	}
	
	
	public void SetSymbol (GameObject symbolIn) {
		symbol = symbolIn;
		symbol.transform.parent = transform;
	}
	
	
	void DestroySymbol () {
		if (symbol != null) {
			symbol.transform.parent = null;
			Destroy (symbol);
			symbol = null;
		}
	}
	
	
	/**
	 * Sets the die texture (currently hard coded to given textures)
	 */
	public void SetTexture () {       
        if (this.colorOfDie.Equals("stoneBlue")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.stoneBlue;			
		} else if (this.colorOfDie.Equals("stoneOrange")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.stoneOrange;			
		} else if (this.colorOfDie.Equals("stoneGreen")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.stoneGreen;			
		} else if (this.colorOfDie.Equals("stoneRed")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.stoneRed;			
		} else if (this.colorOfDie.Equals("stonePurple")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.stonePurple;			
		} else if (this.colorOfDie.Equals("swirl")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.swirl;			
		} else if (this.colorOfDie.Equals("swirlBlue")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.swirlBlue;			
		} else if (this.colorOfDie.Equals("swirlGreen")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.swirlGreen;			
		} else if (this.colorOfDie.Equals("swirlPurple")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.swirlPurple;			
		} else if (this.colorOfDie.Equals("swirlRed")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.swirlRed;			
		} else if (this.colorOfDie.Equals("foggyBlue")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.foggyBlue;			
		} else if (this.colorOfDie.Equals("foggyGreen")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.foggyGreen;			
		} else if (this.colorOfDie.Equals("foggyRed")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.foggyRed;			
		} else if (this.colorOfDie.Equals("foggyPurple")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.foggyPurple;			
		} else if (this.colorOfDie.Equals("foggyOrange")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.foggyOrange;			
		} else if (this.colorOfDie.Equals("leatherBlue")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.leatherBlue;			
		} else if (this.colorOfDie.Equals("leatherGreen")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.leatherGreen;			
		} else if (this.colorOfDie.Equals("leatherRed")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.leatherRed;			
		} else if (this.colorOfDie.Equals("leatherOrange")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.leatherOrange;			
		} else if (this.colorOfDie.Equals("leatherPurple")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.leatherPurple;			
		} else if (this.colorOfDie.Equals("leopardBlue")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.leopardBlue;			
		} else if (this.colorOfDie.Equals("leopardGreen")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.leopardGreen;			
		} else if (this.colorOfDie.Equals("leopardRed")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.leopardRed;			
		} else if (this.colorOfDie.Equals("leopardPurple")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.leopardPurple;			
		} else if (this.colorOfDie.Equals("leopardOrange")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.leopardOrange;			
		} else if (this.colorOfDie.Equals("muddyBlue")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.muddyBlue;			
		} else if (this.colorOfDie.Equals("muddyGreen")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.muddyGreen;			
		} else if (this.colorOfDie.Equals("muddyRed")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.muddyRed;			
		} else if (this.colorOfDie.Equals("muddyOrange")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.muddyOrange;			
		} else if (this.colorOfDie.Equals("muddyPurple")) {
			GetComponentInChildren<Renderer> ().materials [0].mainTexture = this.textures.muddyPurple;			
		}


		if (this.sides.Equals("fourSided")) {
			if (!colorOfDie.Equals("white")) {
				GetComponentInChildren<Renderer> ().materials [1].mainTexture = this.textures.fourSideNumbers;
			}
		} else if (this.sides.Equals("sixSided")) {
			if (!colorOfDie.Equals("white")) {
				GetComponentInChildren<Renderer> ().materials [1].mainTexture = this.textures.white;
			}
		} else if (this.sides.Equals("eightSided")) {
			if (!colorOfDie.Equals("white")) {
				GetComponentInChildren<Renderer> ().materials [1].mainTexture = this.textures.eightSideNumbers;
			}
		} else if (this.sides.Equals("tenSided")) {
			if (!colorOfDie.Equals("white")) {
				GetComponentInChildren<Renderer> ().materials [1].mainTexture = this.textures.tenSideNumbers;
			}
		} else if (this.sides.Equals("twelveSided")) {
			if (!colorOfDie.Equals("white")) {
				GetComponentInChildren<Renderer> ().materials [1].mainTexture = this.textures.twelveSideNumbers;
			}
		} else if (this.sides.Equals("twentySided")) {
			if (!colorOfDie.Equals("white")) {
				GetComponentInChildren<Renderer> ().materials [1].mainTexture = this.textures.twentySideNumbers;
			}
		}
	}


	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag.Equals("table")) {
			source.clip = dieOnDie[dieSound];
			source.Play ();
			dieSound = (dieSound + 1) % 3;
		} else if (collision.gameObject.tag.Equals("die")) {
			source.clip = dieOnDie[dieSound];
			source.Play ();
			dieSound = (dieSound + 1) % 3;
		}
	}
}
