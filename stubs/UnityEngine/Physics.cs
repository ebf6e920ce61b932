// Stand-in for Unity's engine: sphere colliders and the queries that the scripts make of them.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public Vector3 normal;
	}

	public static class Physics
	{
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			return SphereCast(start, 0, end - start, out hitInfo, Vector3.Distance(start, end), layerMask);
		}

		// The nearest collider, grown by radius, that the ray enters within maxDistance; those that hold the origin are left out.
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			foreach (SphereCollider collider in Engine.Colliders(layerMask))
			{
				Vector3 centre = collider.transform.position, toCentre = centre - origin;
				float reach = collider.radius + radius, along = Vector3.Dot(toCentre, direction);
				float square = along * along - Vector3.Dot(toCentre, toCentre) + reach * reach;
				if (Vector3.Dot(toCentre, toCentre) <= reach * reach || square < 0) continue;
				float distance = along - MathF.Sqrt(square);
				if (distance < 0 || distance > maxDistance) continue;
				maxDistance = distance;
				hitInfo.collider = collider;
				hitInfo.normal = (origin + direction * distance - centre).normalized;
				hitInfo.point = centre + hitInfo.normal * collider.radius;
			}
			return hitInfo.collider != null;
		}
	}
}
