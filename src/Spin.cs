using UnityEngine;

public class Spin : MonoBehaviour {
	
	public float angle = 180;
	
	float ang = 0,count,pastang;

	//vel rotation of the camera machine
	public float vel;
	//restart to temp
	public float temp;

	public GameObject singu;
	
	// Use this for initialization
	void Start () {
		pastang = transform.rotation.eulerAngles.y;
	}
	
	// Update is called once per frame
	void Update () {
		
		count += Time.deltaTime*vel;
		
		if(count > temp) count = 0;
		
		// LerpAngle clamps count at 1, so temp above 1 holds the end angle until count wraps.
		ang = Mathf.LerpAngle(pastang, pastang+angle, count);
		
		transform.rotation = Quaternion.Euler(new Vector3(0, ang, 0));
	}
}
