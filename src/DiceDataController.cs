using UnityEngine;

public class DiceDataController {
	// Nos idica el slot seleccionado
	private string currentSlot;

	private string[] saveSlots = new string[10] { "save1", "save2", "save3", "save4",
		"save5", "save6", "save7", "save8", "save9", "save10" };

	// Nos permite notificar al MenuLoadDice que se han actualizado los guardados
	private MenuLoadDice loadDiceController;


	/// <summary>
	/// Constructor de la clase DiceDataController
	/// </summary>
	public DiceDataController() {
		loadDiceController = GameObject.Find("Main Camera").GetComponent<MenuLoadDice>();
	}
	
	/// <summary>
	/// Guarda los dados que hay en el array "dice"
	/// </summary>
	/// <returns><c>true</c>, if dice was saved, <c>false</c> otherwise.</returns>
	/// <param name="name">Name.</param>
	/// <param name="dice">Array de dados a guardar.</param>
	public bool SaveDice(string name, GameObject[] dice) {
		
		currentSlot = null;
		for (int k = 0; k < saveSlots.Length; k++) {
			if (PlayerPrefs.GetInt(saveSlots[k], 0) == 0) {
				currentSlot = saveSlots[k];
				break;
			}
		}
		if (currentSlot == null)
			return false;

		PlayerPrefs.SetString(currentSlot + "name", name);
		int i = 0;
		foreach (GameObject o in dice) {
			if(o != null) {
				PlayerPrefs.SetInt(currentSlot + o.GetComponent<DieController>().GetSidesAsString() +
				                   (i + 1), 1);
				PlayerPrefs.SetString(currentSlot + o.GetComponent<DieController>().GetSidesAsString() +
				                      (i + 1) + "Color", o.GetComponent<DieController>().GetDieColor());
			}
			i++;
		}
		PlayerPrefs.SetInt(currentSlot, 1);
		loadDiceController.setSaves(GetSaves());
		return true;
	}
	
	/// <summary>
	/// Borra los datos del slot index
	/// </summary>
	/// <param name="index">Index.</param>
	public void DeleteDice(int index) {
		currentSlot = saveSlots[index];
		string[] sides = { "fourSided", "sixSided", "eightSided", "tenSided", "twelveSided", "twentySided" };
		for (int i = 1; i < 21; i++) {
			foreach (string side in sides) PlayerPrefs.SetInt(currentSlot + side + i, 0);
		}
		PlayerPrefs.SetInt(currentSlot, 0);
	}

	/// <summary>
	/// Loads the dice from the save in slot index. Se le pasa como parámetro un índice de slot, lee los datos de ese slot,
	/// los copia en los datos de la última tirada y recarga el nivel para que se creen los dados. 
	/// </summary>
	/// <param name="index">Index del slot a leer 0..</param>
	public void LoadDice(int index) {
		currentSlot = saveSlots[index];
		
		for (int i = 1; i < 21; i++) {
			PlayerPrefs.SetInt("fourSided" + i, PlayerPrefs.GetInt(currentSlot + "fourSided" + i, 0));
			PlayerPrefs.SetString ("fourSided" + i + "Color", PlayerPrefs.GetString(currentSlot +
				                     "fourSided" + i + "Color", "white"));
			
			PlayerPrefs.SetInt("sixSided" + i, PlayerPrefs.GetInt(currentSlot + "sixSided" + i, 0));
			PlayerPrefs.SetString("sixSided" + i + "Color", PlayerPrefs.GetString(currentSlot +
				                    "sixSided" + i + "Color", "white"));

			PlayerPrefs.SetInt("eightSided" + i, PlayerPrefs.GetInt(currentSlot + "eightSided" + i, 0));
			PlayerPrefs.SetString("eightSided" + i + "Color", PlayerPrefs.GetString(currentSlot +
				                  "eightSided" + i + "Color", "white"));

			PlayerPrefs.SetInt("tenSided" + i, PlayerPrefs.GetInt(currentSlot + "tenSided" + i, 0));
			PlayerPrefs.SetString("tenSided" + i + "Color", PlayerPrefs.GetString(currentSlot +
				                  "tenSided" + i + "Color", "white"));

			PlayerPrefs.SetInt("twelveSided" + i, PlayerPrefs.GetInt(currentSlot + "twelveSided" + i, 0));
			PlayerPrefs.SetString("twelveSided" + i + "Color", PlayerPrefs.GetString(currentSlot +
				                  "twelveSided" + i + "Color", "white"));

			PlayerPrefs.SetInt("twentySided" + i, PlayerPrefs.GetInt(currentSlot + "twentySided" + i, 0));
			PlayerPrefs.SetString("twentySided" + i + "Color", PlayerPrefs.GetString(currentSlot +
				                  "twentySided" + i + "Color", "white"));
		}
		Application.LoadLevel(1);
	}
	
	/// <summary>
	/// Guarda los datos en la lastusedroll, que son los que se mostrarán en el menú. Cada vez que se guarda se borran
	/// los anteriores.
	/// </summary>
	/// <param name="dice">Dice.</param>
	public void SaveLastUsedRoll(GameObject[] dice) {
		ClearLastUsedRoll();
		int i = 0;
		foreach (GameObject go in dice) {
			if(go != null) {
				PlayerPrefs.SetInt(go.GetComponent<DieController>().GetSidesAsString() + (i + 1), 1);
				PlayerPrefs.SetString(go.GetComponent<DieController>().GetSidesAsString() + (i + 1) + "Color",
				                      go.GetComponent<DieController>().GetDieColor());
				i++;
			}
		}
	}
	
	/// <summary>
	/// Clears the last used roll.
	/// </summary>
	public void ClearLastUsedRoll() {
		for (int i = 1; i < 21; i++) {
			PlayerPrefs.SetInt("fourSided" + i , 0);
			PlayerPrefs.SetString("fourSided" + i + "Color", "leopardBlue");
			PlayerPrefs.SetInt("sixSided" + i, 0);
			PlayerPrefs.SetString("sixSided" + i + "Color", "leopardBlue");
			PlayerPrefs.SetInt("eightSided" + i, 0);
			PlayerPrefs.SetString("eightSided" + i + "Color", "leopardBlue");
			PlayerPrefs.SetInt("tenSided" + i, 0);
			PlayerPrefs.SetString("tenSided" + i + "Color", "leopardBlue");
			PlayerPrefs.SetInt("twelveSided" + i, 0);
			PlayerPrefs.SetString("twelveSided" + i + "Color", "leopardBlue");
			PlayerPrefs.SetInt("twentySided" + i, 0);
			PlayerPrefs.SetString("twentySided" + i + "Color", "leopardBlue");
		}
	}
	
	/// <summary>
	/// Regresa qué slots están ocupados (1) y cuáles vacíos (0)
	/// Sólo utilizado por MenuLoadDice
	/// </summary>
	/// <returns>The saves.</returns>
	public int[] GetSaves() {
		int[] result = new int[saveSlots.Length];
		for (int i = 0; i < saveSlots.Length; i++) {
			result[i] += PlayerPrefs.GetInt(saveSlots[i], 0);

		}
		return result;
	}
	/// <summary>
	/// Gets the used slots.
	/// </summary>
	/// <returns>The used slots. Nos idica cuantos slots no están vacíos</returns>
	public int GetUsedSlots() {
		int[] result = new int[saveSlots.Length];
		int j = 0;
		for (int i = 0; i < saveSlots.Length; i++) {
			result[i] += PlayerPrefs.GetInt(saveSlots[i], 0);
			if(result[i] != 0) j++;
		}
		return j;
	}
}
