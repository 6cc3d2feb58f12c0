/*
 * Spawns dice and a bomb from prefabs and keeps the dice inside a box-shaped room. Start rebuilds
 * the saved dice from PlayerPrefs, adds two dice if none exist, and then hands the dice array and
 * itself to the InputController on "Main Camera". The dice array is shared: AddDice and
 * UpdateDiceArray refresh it, and Update and Reset walk it. Each frame, any die or bomb that has
 * left the box is placed back near a wall and thrown with a random velocity.
 */
using UnityEngine;

public class RoomController : MonoBehaviour {
public GameObject dieFourSided;
	public GameObject dieSixSided;
	public GameObject dieEightSided;
	public GameObject dieTenSided;
	public GameObject dieTwelveSided;
	public GameObject dieTwentySided;
	public GameObject bombPrefab;
	/// <summary>
	/// Only the latest bomb is tracked and bounds-checked, because AddBomb overwrites this
	/// reference.
	/// </summary>
	private GameObject bomb;
	
	/// <summary>
	/// Snapshot of the objects tagged "die". It must be re-queried after dice are added or
	/// destroyed, because Update and Reset iterate it.
	/// </summary>
	private GameObject[] dice;
	private InputController inputController;

	/// <summary>
	/// A die whose x, y or z falls outside these corners counts as out of the room.
	/// </summary>
	private Vector3 negativeBounds = new Vector3(-12f, -2f, -15f);
	private Vector3 positiveBounds = new Vector3(12f, 40f, 15f);

	// OnMouseDown objects like to spawn at 0 for some reason, so spawn them a little higher
	private Vector3 spawnLocation = new Vector3(0f, 15f, 0f);

	// Where objects will respawn when they're off screen
	private Vector3 respawnLocation = new Vector3(18f, 24f, 18f);

	/// <summary>
	/// For each index 1..20 and each die shape, reads a count and a colour key from PlayerPrefs and
	/// spawns that many dice. For example, fourSided2 = 3 spawns three four-sided dice coloured by
	/// fourSided2Color, or "white" if that key is missing.
	/// </summary>
	void Start(){
		// Load up saved dice
		for(int j = 1; j <= 20; j++){
			for(int i = 0; i < PlayerPrefs.GetInt("fourSided" + j, 0); i++){
				GameObject temp = Instantiate(dieFourSided, spawnLocation, Random.rotation) as GameObject;
				// Restored dice are kinematic, so they hang at spawnLocation; nothing in Start
				// releases them.
				temp.rigidbody.isKinematic = true;
				temp.GetComponent<DieController>().SetDieColor(PlayerPrefs.GetString("fourSided" + j + "Color", "white"));
			}
			for(int i = 0; i < PlayerPrefs.GetInt("sixSided" + j, 0); i++){
				GameObject temp = Instantiate(dieSixSided, spawnLocation, Random.rotation) as GameObject;
				temp.rigidbody.isKinematic = true;
				temp.GetComponent<DieController>().SetDieColor(PlayerPrefs.GetString("sixSided" + j + "Color", "white"));
			}
			for(int i = 0; i < PlayerPrefs.GetInt("eightSided" + j, 0); i++){
				GameObject temp = Instantiate(dieEightSided, spawnLocation, Random.rotation) as GameObject;
				temp.rigidbody.isKinematic = true;
				temp.GetComponent<DieController>().SetDieColor(PlayerPrefs.GetString("eightSided" + j + "Color", "white"));
			}
			for(int i = 0; i < PlayerPrefs.GetInt("tenSided" + j, 0); i++){
				GameObject temp = Instantiate(dieTenSided, spawnLocation, Random.rotation) as GameObject;
				temp.rigidbody.isKinematic = true;
				temp.GetComponent<DieController>().SetDieColor(PlayerPrefs.GetString("tenSided" + j + "Color", "white"));
			}
			for(int i = 0; i < PlayerPrefs.GetInt("twelveSided" + j, 0); i++){
				GameObject temp = Instantiate(dieTwelveSided, spawnLocation, Random.rotation) as GameObject;
				temp.rigidbody.isKinematic = true;
				temp.GetComponent<DieController>().SetDieColor(PlayerPrefs.GetString("twelveSided" + j + "Color", "white"));
			}
			for(int i = 0; i < PlayerPrefs.GetInt("twentySided" + j, 0); i++){
				GameObject temp = Instantiate(dieTwentySided, spawnLocation, Random.rotation) as GameObject;
				temp.rigidbody.isKinematic = true;
				temp.GetComponent<DieController>().SetDieColor(PlayerPrefs.GetString("twentySided" + j + "Color", "white"));
			}
		}
		

		// Must be assigned before the AddDice calls below, because AddDice queries the
		// InputController.
		inputController = GameObject.Find("Main Camera").GetComponent<InputController>();
		// Queried after the restore loop, so the array includes every restored die.
		dice = GameObject.FindGameObjectsWithTag("die");

		// If there are currently no dice, then add some.
		if(dice.Length == 0){
			AddDice(6, "leopardBlue");
			AddDice(6, "leopardBlue");
		}

		inputController.SetDice(dice);
		// Any pack flag that is 0 or missing is set to 1, so all six flags are 1 after Start.
		if(PlayerPrefs.GetInt("leopardPack", 0) == 0){
			PlayerPrefs.SetInt("leopardPack", 1);
		}
		if(PlayerPrefs.GetInt("swirlPack", 0) == 0){
			PlayerPrefs.SetInt("swirlPack", 1);
		}
		if(PlayerPrefs.GetInt("mudPack", 0) == 0){
			PlayerPrefs.SetInt("mudPack", 1);
		}
		if(PlayerPrefs.GetInt("stonePack", 0) == 0){
			PlayerPrefs.SetInt("stonePack", 1);
		}
		if(PlayerPrefs.GetInt("fogPack", 0) == 0){
			PlayerPrefs.SetInt("fogPack", 1);
		}
		if(PlayerPrefs.GetInt("leatherPack", 0) == 0){
			PlayerPrefs.SetInt("leatherPack", 1);
		}
		inputController.SetRoomController(this);
	}

	// Adds a die to the room
	public void AddDice(int sides, string dieColor){
		GameObject temp = null;
		if(sides == 4){
			temp = Instantiate(dieFourSided, spawnLocation, Random.rotation) as GameObject;
			temp.rigidbody.isKinematic = true;
			temp.GetComponent<DieController>().SetDieColor(dieColor);
		}else if(sides == 6){
			temp = Instantiate(dieSixSided, spawnLocation, Random.rotation) as GameObject;
			temp.rigidbody.isKinematic = true;
			temp.GetComponent<DieController>().SetDieColor(dieColor);
		}else if(sides == 8){
			temp = Instantiate(dieEightSided, spawnLocation, Random.rotation) as GameObject;
			temp.rigidbody.isKinematic = true;
			temp.GetComponent<DieController>().SetDieColor(dieColor);
		}else if(sides == 10){
			temp = Instantiate(dieTenSided, spawnLocation, Random.rotation) as GameObject;
			temp.rigidbody.isKinematic = true;
			temp.GetComponent<DieController>().SetDieColor(dieColor);
		}else if(sides == 12){
			temp = Instantiate(dieTwelveSided, spawnLocation, Random.rotation) as GameObject;
			temp.rigidbody.isKinematic = true;
			temp.GetComponent<DieController>().SetDieColor(dieColor);
		}else if(sides == 20){
			temp = Instantiate(dieTwentySided, spawnLocation, Random.rotation) as GameObject;
			temp.rigidbody.isKinematic = true;
			temp.GetComponent<DieController>().SetDieColor(dieColor);
		}
		if(temp != null && !(inputController.GetRolling())){
			temp.rigidbody.isKinematic = false;
		}
		// Re-queries by tag instead of appending, so the array matches the dice present in the
		// scene.
		dice = GameObject.FindGameObjectsWithTag("die");
		inputController.SetDice(dice);
	}

	/// <summary>
	/// Spawns the bomb kinematic at spawnLocation with this object's rotation and returns it to the
	/// caller. Any earlier bomb is only forgotten here, not destroyed.
	/// </summary>
	public GameObject AddBomb(){
		bomb = Instantiate(bombPrefab, spawnLocation, transform.rotation) as GameObject;
		bomb.rigidbody.isKinematic = true;
		return bomb;
	}

	/// <summary>
	/// Dice are skipped while the input controller is observing or rolling; the bomb is skipped
	/// only while rolling.
	/// </summary>
	void Update () {
		// Check if any of the dice have gone out of range, if so, respawn it
		foreach(GameObject o in dice){
			// Unity makes destroyed objects compare equal to null, so stale entries left in the
			// array are skipped.
			if(o != null){
				if(!(inputController.GetObserving()) && !(inputController.GetRolling())){
					if( o.transform.position.x < negativeBounds.x ||
						o.transform.position.x > positiveBounds.x ||
						o.transform.position.y < negativeBounds.y ||
						o.transform.position.y > positiveBounds.y ||
						o.transform.position.z < negativeBounds.z ||
						o.transform.position.z > positiveBounds.z){
						
						// The return point moves the escaped coordinate to just inside the wall
						// and keeps the die's other coordinates. For example, a die at (14, 5, -3)
						// goes to (11, 5, -3), and one below y -2 goes to y 2.
						if(o.transform.position.x < negativeBounds.x){
							respawnLocation = new Vector3(-11, o.transform.position.y, o.transform.position.z);
						}else if(o.transform.position.x > positiveBounds.x){
							respawnLocation = new Vector3(11, o.transform.position.y, o.transform.position.z);
						}
						if(o.transform.position.y < negativeBounds.y){
							respawnLocation = new Vector3(o.transform.position.x, 2, o.transform.position.z);
						}else if(o.transform.position.y > positiveBounds.y){
							respawnLocation = new Vector3(o.transform.position.x, 24, o.transform.position.z);
						}
						if(o.transform.position.z < negativeBounds.z){
							respawnLocation = new Vector3(o.transform.position.x, o.transform.position.y, -11);
						}else if(o.transform.position.z > positiveBounds.z){
							respawnLocation = new Vector3(o.transform.position.x, o.transform.position.y, 11);
						}
						// Made non-kinematic first, because a kinematic body ignores the velocity
						// set below.
						o.rigidbody.isKinematic = false;
						o.transform.position = respawnLocation;
						o.transform.rotation = Random.rotation;
						// Speed is 200..400 along the direction from the return point to the
						// world origin, plus a random spin about the up axis.
						o.rigidbody.velocity = (Vector3.zero - respawnLocation).normalized * Random.Range(200.0f, 400.0f);
						o.rigidbody.AddTorque(Vector3.up * Random.Range(100.0f, 200.0f));
					}
				}
			}
		}
		if(bomb != null){
			if(!(inputController.GetRolling())){
				if( bomb.transform.position.x < negativeBounds.x ||
					bomb.transform.position.x > positiveBounds.x ||
					bomb.transform.position.y < negativeBounds.y ||
					bomb.transform.position.y > positiveBounds.y ||
					bomb.transform.position.z < negativeBounds.z ||
					bomb.transform.position.z > positiveBounds.z){
					 
					// Same wall test and return point as for dice.
					if(bomb.transform.position.x < negativeBounds.x){
						respawnLocation = new Vector3(-11, bomb.transform.position.y, bomb.transform.position.z);
					}else if(bomb.transform.position.x > positiveBounds.x){
						respawnLocation = new Vector3(11, bomb.transform.position.y, bomb.transform.position.z);
					}
					if(bomb.transform.position.y < negativeBounds.y){
						respawnLocation = new Vector3(bomb.transform.position.x, 2, bomb.transform.position.z);
					}else if(bomb.transform.position.y > positiveBounds.y){
						respawnLocation = new Vector3(bomb.transform.position.x, 24, bomb.transform.position.z);
					}
					if(bomb.transform.position.z < negativeBounds.z){
						respawnLocation = new Vector3(bomb.transform.position.x, bomb.transform.position.y, -11);
					}else if(bomb.transform.position.z > positiveBounds.z){
						respawnLocation = new Vector3(bomb.transform.position.x, bomb.transform.position.y, 11);
					}
					bomb.transform.position = respawnLocation;
					bomb.transform.rotation = Random.rotation;
					// The bomb gets a random horizontal velocity between -20 and 20 on x and z,
					// with no vertical part.
					bomb.rigidbody.velocity = new Vector3(Random.Range(-20.0f, 20.0f), 0,
					                                      Random.Range(-20.0f, 20.0f));
					bomb.rigidbody.AddTorque(Vector3.up * Random.Range(-10.0f, 10.0f));
				}
			}
		}
	}

	// Called during deletion of a die.  get that array reset so that it doesnt get any references
	// to any deleted dice, which will cause game to crash.
	public void UpdateDiceArray(){
		dice = new GameObject[0];
		// The null checks in Update and Reset cover dice destroyed after this query.
		dice = GameObject.FindGameObjectsWithTag("die");
	}

	// Called during menu loading
	public void Reset () {
		foreach(GameObject o in dice){
			if(o != null && !(o.GetComponent<DieController>().IsLocked())){
				o.rigidbody.isKinematic = true;
				o.transform.position = spawnLocation;
				o.transform.rotation = Random.rotation;
			}
		}
	}
}
