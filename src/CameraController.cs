using UnityEngine;

/// <summary>
/// Chase camera that trails a target at a set distance and height, with damped yaw and height and a
/// speed-dependent field of view.
/// </summary>
public class CameraController : MonoBehaviour
{

	[System.Serializable]
	public class CamSettings {
		/// The target Transform the camera should follow
		public Transform target = null;
		
		/// The yaw angle adds a horizontal offset to the target's rotation
		public float yawAngle = 0f;
		
		/// The distance to investigate
		public float distance = 5.0f;
		
		/// Height adds a vertical offset to the target's position
		public float height = 3.0f;
		
		/// Pitch angle adds a vertical offset to the look direction
		public float pitchAngle = -2.5f;
		
		/// The rotation damping how fast the camera approaches its target yaw angle.
		public float rotationDamping = 2.05f;
		
		/// The height damping how fast the camera approaches its target height.
		public float heightDamping = 8.0f;
		
		/// Desired base FOV of the camera
		public float baseCamFov = 60.0f;
		
		/// <summary>
		/// Upper bound for the FOV widening as speed rises.
		/// </summary>
		public float maxCamFov = 70.0f;
		
		/// Speed of change
		public float camChangeSpeed = 5.0f;
	}

	public Transform PlayerCar = null;
	public bool Switchable = false;
	public GUITexture switchButton = null;
	
	public CamSettings[] camSettings = null;
	
	[HideInInspector] public float x = 0;
	[HideInInspector] public float y = 0;
	
	private float currentYawRotationAngle = 0;
	private float wantedYawRotationAngle = 0;
	
	private float currentHeight = 0;
	private float wantedHeight  = 0;
	
	private float deltaPitchAngle = 0;  //delta
	
	private Vector3 deltaMovement;  // The movement direction and distance of the targeted object
	private Vector3 oldVelocity;
	private Vector3 deltaVelocity;
	private Vector3 velocity;
	private Vector3 accel;
	
	private float centrifugalAccel = 0;
	[HideInInspector] public Transform myTransform = null;
	[HideInInspector] public Transform myStaticTransform = null;
	
	private Quaternion rotation;
	private Drivetrain drivetrain;
	
	/// <summary>
	/// Index into camSettings for the active view; must stay within 0..Length-1.
	/// </summary>
	private int camMode = 0;
	private void Start()
	{
		myTransform = transform;
		myStaticTransform = transform;
		// Uses index 0 before the saved mode is read, so camSettings needs at least one entry
		// here.
		camera.fov = camSettings[camMode].baseCamFov;
		drivetrain = PlayerCar.GetComponent<Drivetrain>();
		
		if (!Switchable && switchButton != null)
			switchButton.enabled = false;
			
		if (PlayerPrefs.HasKey("StartAsJunkmode"))
		{
			if (PlayerPrefs.GetInt("StartAsJunkmode") != 0)
			{
				// The towed-load mode opens on view index 2, so camSettings needs at least three
				// entries when that preference is set.
				camMode = 2;
			}
			else
			{
				camMode = 0;
			}
		}

		Debug.Log("CamMode:"+(camMode+1)+"/"+camSettings.Length);
	}
	
	private void LateUpdate()
	{
		if (Switchable)
		{
			foreach (Touch t in Input.touches)
			{
				if (t.phase == TouchPhase.Began && switchButton != null && switchButton.texture != null && switchButton.HitTest(t.position))
				{
					// Wraps back to 0 after the last view, e.g. with 3 views the index steps 0, 1,
					// 2, 0.
					camMode = ((++camMode) % camSettings.Length);
					if (camMode < 0)
						camMode += camSettings.Length;
				}
			}
			
			if (Input.GetKeyUp(KeyCode.C))
			{
				camMode = ((++camMode) % camSettings.Length);
				if (camMode < 0)
					camMode += camSettings.Length;
				Debug.Log("CamMode:"+(camMode+1)+"/"+camSettings.Length);
			}
		}
		
		if (camSettings.Length > 0)
		{
			float speedfactor = drivetrain.velo / 2.0f;

			
			// Because the start value is always baseCamFov, this is base plus camChangeSpeed *
			// velo / 2, capped at maxCamFov: with 60, 70, 5 and velo 2, FOV is 65.
			camera.fov = Mathf.MoveTowards(camSettings[camMode].baseCamFov, camSettings[camMode].maxCamFov, camSettings[camMode].camChangeSpeed * speedfactor);
			// Calculate the current rotation angles 
			wantedYawRotationAngle = camSettings[camMode].target.eulerAngles.y + camSettings[camMode].yawAngle;

			// Reading the camera's own yaw each frame and lerping toward the target gives the
			// damping without extra state.
			currentYawRotationAngle = myTransform.eulerAngles.y;

					
			// Calculate the desired height
			wantedHeight = camSettings[camMode].target.position.y + camSettings[camMode].height;
			currentHeight = myTransform.position.y;
			
			
			// Damp the rotation around the y-axis
			currentYawRotationAngle = Mathf.LerpAngle (currentYawRotationAngle, wantedYawRotationAngle, camSettings[camMode].rotationDamping * Time.deltaTime);

			// Damp the height
			currentHeight = Mathf.Lerp (currentHeight, wantedHeight, camSettings[camMode].heightDamping * Time.deltaTime);
			// Convert the angle into a rotation
			Quaternion currentRotation = Quaternion.Euler(0, currentYawRotationAngle, 0);
			
			// Set the position of the camera at the distance meters behind the target		
			myTransform.position = camSettings[camMode].target.position;
			// Only the damped yaw is used, so the camera swings behind the car gradually instead
			// of snapping.
			myTransform.position -= currentRotation * Vector3.forward * camSettings[camMode].distance;

			// Set the height of the camera
			myTransform.position = new Vector3(myTransform.position.x, currentHeight, myTransform.position.z);
	
			// Always look at the target
			myTransform.LookAt (new Vector3(camSettings[camMode].target.position.x,camSettings[camMode].target.position.y + camSettings[camMode].height +camSettings[camMode].pitchAngle,camSettings[camMode].target.position.z));
		}
	}
}
