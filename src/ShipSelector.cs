using UnityEngine;

public class ShipSelector : MonoBehaviour
{
	public GameObject[] ships;
	
	/// <summary>
	/// Keeps only the child at the index of the chosen ship; it runs in Awake so the others are
	/// gone before any Start.
	/// </summary>
	void Awake(){
		for(int i = 0;i<ships.Length;i++){
			if(i != Globals.SelectedShip){
				DestroyImmediate(ships[i]);
			}
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
