// Stand-ins for Unity's physics, not rebuilt: colliders hold their values, casts find nothing, and
// trigger messages are delivered by the host (Host.TriggerEnter).
namespace UnityEngine
{
	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			return false;
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			return false;
		}
	}
}
