using UnityEngine;

/// <summary>
/// Slides the row of ships, spaced SpaceBetween apart, so the selected ship sits where ship 0
/// started.
/// </summary>
public class ShipSelect : MonoBehaviour {
	
	float timer = 0f;
	
	float SpaceBetween = 1.8f;
	
	bool timerOn = false;
	
	int dir = -1;
	
	float maxTime = 1.1f;
	
	void Start () {
		transform.position = new Vector3(transform.position.x - Globals.SelectedShip*SpaceBetween,transform.position.y,transform.position.z);
	}
	
	/// <summary>
	/// Input is ignored while a slide runs. The index stays within 0..maxShips-1.
	/// </summary>
	public void Left(){
		if(!timerOn && Globals.SelectedShip > 0){
			dir = 1;
			timerOn = true;
			
			timer = 0;
			
			Globals.SelectedShip--;
		}
	}
	
	public void Right(){
		if(!timerOn && Globals.SelectedShip+1 < Globals.maxShips){
			dir = -1;
			timerOn = true;
			
			timer = 0;
			
			Globals.SelectedShip++;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(timerOn){
			// At SpaceBetween / maxTime per second for maxTime seconds, the row moves one slot:
			// 1.8 units in 1.1 s. The last frame's step stops at maxTime.
			transform.Translate(Vector3.right*dir*(SpaceBetween/maxTime)*Mathf.Min(Time.deltaTime, maxTime - timer), Space.Self);
			timer += Time.deltaTime;
			
			if(timer > maxTime)
				timerOn = false;
				
		}
	}
	
	void OnGUI(){
		
	}
}
