// Stand-in for Unity's physics, wheels and audio: physics is not rebuilt, the ground is flat at height 0.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
	}

	public struct WheelHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		// A ray that meets the ground within its distance hits it there.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			float comprimento = System.MathF.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
			if (origin.y < 0 || direction.y >= 0)
				return false;
			float t = origin.y / -direction.y * comprimento;
			if (t > distance)
				return false;
			hitInfo.point = origin + direction * (t / comprimento);
			return true;
		}
	}

	public class WheelCollider : Component
	{
		public Vector3 center;
		public float radius;
		public float suspensionDistance;
		public float steerAngle;
		public float rpm;

		public bool GetGroundHit(out WheelHit hit)
		{
			RaycastHit h;
			bool tocou = Physics.Raycast(transform.TransformPoint(center), -transform.up, out h, suspensionDistance + radius);
			hit = new WheelHit();
			hit.point = h.point;
			return tocou;
		}
	}

	public class Rigidbody : Component { }

	public class AudioSource : Behaviour
	{
		public float volume = 1;
	}
}
