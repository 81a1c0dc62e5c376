/*
 * Keeps a visible wheel mesh (Malha) lined up with a WheelCollider. Start sizes the mesh once and
 * mirrors it on X for flipped wheels. Update casts a ray down from the collider centre and seats
 * the mesh on the ground, or hangs it at full suspension droop when nothing is hit. It then spins
 * and steers the mesh from the collider's rpm and steerAngle.
 */
using UnityEngine;

public class Alinhamentoderoda : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;

	public bool FlipWeel; 
	
	private float RotationValue ;
	public GameObject Malha ;
	
	public Rigidbody car;
	public Car carScript;
	
	// Use this for initialization
	void Start ()
	{
		// Negating X mirrors the mesh so left and right wheels can share one model; both branches
		// scale by 4.3.
		if ( FlipWeel ) {
			Malha.transform.localScale =new Vector3(-this.transform.localScale.x,this.transform.localScale.y,this.transform.localScale.z) * 4.3f;
		} else {
			Malha.transform.localScale =new Vector3(this.transform.localScale.x,this.transform.localScale.y,this.transform.localScale.z) * 4.3f;
		}
	}
	
	private float count =0 ;
	
	private float tirepressure = 0.5f;
	private float offset =0.5f; 
	
	// Update is called once per frame
	void Update ()
	{
		
		if ( Malha == null )
			return;

		RaycastHit hit;
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint (CorrespondingCollider.center);
		// The ray reaches suspension travel plus radius plus tirepressure, so ground within the
		// tyre's reach counts as a hit.
		if ( Physics.Raycast (ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius + tirepressure) )
		{
	
			if (FlipWeel) { 
				// Lifting by radius plus tirepressure from the hit point puts the hub above the
				// ground; offset shifts it sideways, with the sign set by FlipWeel.
				Malha.transform.position = hit.point + (CorrespondingCollider.transform.up * (CorrespondingCollider.radius+tirepressure)) - (transform.right*offset);
			} else {
				Malha.transform.position = hit.point + (CorrespondingCollider.transform.up * (CorrespondingCollider.radius+tirepressure)) + (transform.right*offset);

			}
		
		
		} else {
		
			if (FlipWeel) {
				Malha.transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance)-(transform.right*offset);
			} else {
				Malha.transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance) +(transform.right*offset);
			}
			
			
		}
		

		Malha.transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler (RotationValue, CorrespondingCollider.steerAngle, 0);
		// Multiplying rpm by 6 turns revolutions per minute into degrees per second (360/60); for
		// example, 100 rpm adds 600 degrees each second, scaled by frame time.
		RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
		
		
		WheelHit	 CorrespondingGroundHit ;
		CorrespondingCollider.GetGroundHit (out CorrespondingGroundHit);
		

			
	}
}
