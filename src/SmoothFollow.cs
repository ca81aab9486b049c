/*
 * Drives a chase camera for the object named "Ship" and flags when it travels the wrong way. Each
 * LateUpdate places the camera behind the ship's horizontal heading, with height eased from
 * vertical speed and nudged by raycasts near the camera spot. A forward raycast hitting layer 12
 * switches to the ship's own pose and hides its meshes through SetBallRender. A downward raycast
 * tracks the surface texture's y coordinate, and OnGUI shows a warning when it stops increasing.
 * Start must run first to set the target and renderers.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SmoothFollow : MonoBehaviour {
	
	Transform target;
	public float distance = 2.1f;
	public float height = 0.6f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float distanceLerped = 0;
	public float heightLerped = 0;
	public float extraHeight = 0;
	public float extraHeightLerped = 0;
	public Vector3 offset;
	public Vector3 offsetLerped;
	public float loop = 0;
	public float loopDamped = 0;

	public Quaternion tempRot;
	public Quaternion tempRot2;
	
	/// <summary>
	/// Every MeshRenderer under the ship, gathered in Start and toggled together.
	/// </summary>
	public Component[] meshRenderers = null;
	/// <summary>
	/// Starts true, assuming the renderers begin enabled.
	/// </summary>
	public bool On = true;
	public Vector3 velocityVector;
	public float angleRad;
	public float angleDeg;
	public RaycastHit hitInfo;
	public RaycastHit hitInfo2;
	public RaycastHit hitInfo3;
	public Vector3 targetPos;
	public Vector3 camPoint;
	public RaycastHit forwHitInfo;
	public RaycastHit downHitInfo;
	public float UV_Y = 0;
	public float oldUV_Y = 0;
	public int WrongwayCounter = 0;
	public bool WrongWay = false;
	public GUIStyle WrongWayStyle;
	// Use this for initialization
	public virtual void Start () {
		target = GameObject.Find("Ship").transform;
		meshRenderers = target.gameObject.GetComponentsInChildren(typeof(MeshRenderer));
		velocityVector = target.rotation*Vector3.forward;
	}
	
	/// <summary>
	/// Only touches the renderers when the requested state differs from On, so calling this every
	/// frame costs nothing.
	/// </summary>
	public virtual void  SetBallRender (bool onoroff ){
		if(On != onoroff){
			foreach(MeshRenderer meshRenderer in meshRenderers){
				meshRenderer.enabled=onoroff;
			}
			On=onoroff;
		}
	}

	public virtual void  OnGUI (){
		if(WrongWay)GUI.Label(new Rect(Screen.width/2 - 128, Screen.height/2 - 120, 400, 100),"WRONG WAY", WrongWayStyle);
		
	}
	
	public virtual void  LateUpdate (){
		if(target.rigidbody){
			if(Physics.Raycast(target.position,target.rotation*Vector3.forward, out forwHitInfo,18)){
				if(forwHitInfo.transform.gameObject.layer==12) loop = 1;
				else loop = 0;
			}else{
				loop = 0;
			}
			if(Physics.Raycast(target.position, new Vector3(0,-1,0), out downHitInfo,2)){
				oldUV_Y = UV_Y;
				UV_Y = downHitInfo.textureCoord.y;
				// The counter saturates at 30, where the flag is set, and the flag clears only
				// when it would fall below 0. Starting at 0, 31 non-increasing frames set it and
				// 31 increasing frames clear it.
				if(UV_Y<=oldUV_Y){
					WrongwayCounter = WrongwayCounter+1;
					if(WrongwayCounter>30){WrongwayCounter = 30; WrongWay = true;}
				}else{
					WrongwayCounter = WrongwayCounter-1;
					if(WrongwayCounter<0){WrongwayCounter = 0; WrongWay = false;}
				}
			}
			
			loopDamped = Mathf.Lerp(loopDamped, loop, Time.deltaTime*1.5f);
			
			// Below 0.2 speed the last heading is kept, so the camera doesn't swing while the ship
			// is nearly still.
			if(target.rigidbody.velocity.magnitude > 0.2f) velocityVector = new Vector3(target.rigidbody.velocity.x,0,target.rigidbody.velocity.z);
			angleRad = Mathf.Atan2(velocityVector.x,velocityVector.z);
			angleDeg = angleRad/6.28f*360;
			
			
			// Calculate the current rotation angles
			var wantedRotationAngle = angleDeg;
			
			var currentRotationAngle  = transform.eulerAngles.y;
			currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
			var currentquat  = Quaternion.Euler (0, currentRotationAngle, 0);
			
			
			distance = 1;
			distanceLerped = Mathf.Lerp(distanceLerped, distance, Time.deltaTime*9);
			// Rising ships lower the camera: vertical speed 6 gives 0.35 - 0.35 = 0, and -12 gives
			// 1.05.
			height = 0.35f - Mathf.Clamp(target.rigidbody.velocity.y, -12, 12)/12 * 0.7f;
			heightLerped = Mathf.Lerp(heightLerped, height, Time.deltaTime*12);
			
			
			// Set the height of the camera
			var currentHeight = target.position.y + heightLerped;
			
			// Set the position of the camera on the x-z plane to:
			// distance meters behind the target
			var wantedPosition = target.position - currentquat * Vector3.forward * distanceLerped;
			wantedPosition.y = currentHeight;
			
			//set the height of camera (if there's something above or below)
			if(Physics.Raycast(target.position, wantedPosition-target.position, out hitInfo, distanceLerped+3)){
				camPoint = hitInfo.point + hitInfo.normal*0.2f;
				if(Physics.Raycast(camPoint, Vector3.up, out hitInfo2,2)){
					if(Physics.Raycast(camPoint, new Vector3(0,-1,0), out hitInfo3, 3)) extraHeight = 0;
					else extraHeight = -0.7f;
				}else extraHeight = 0.7f;
			}else extraHeight = 0;
			extraHeightLerped = Mathf.Lerp(extraHeightLerped, extraHeight, Time.deltaTime*3);
			
			targetPos = wantedPosition;
			targetPos.y = wantedPosition.y + extraHeightLerped;
			// Past halfway into a loop, the camera rides inside the ship with its meshes hidden.
			if(loopDamped>0.5f){
				SetBallRender(false);
				transform.position = target.position;
				transform.rotation = target.rotation;
			}else{
				SetBallRender(true);
				transform.position = targetPos;
				transform.LookAt (target.position);
			}
			
		}
	}
}
