/*
 * Spawns only the ships entry at Globals.SelectedShip here, named "Ship", the name SpeedBoost
 * checks.
 */
using UnityEngine;

public class ShipSpawner : MonoBehaviour
{
	public GameObject[] ships;

	void Awake(){
		for(int i = 0;i<ships.Length;i++){
			if(i == Globals.SelectedShip){
				GameObject go = Instantiate(ships[i],transform.position,transform.rotation) as GameObject;
				go.name = "Ship";
			}
		}
	}
}
