// Stand-in for the game engine's geometry values (UnityEngine.Rect, Bounds, Ray): the engine can't be had here.
namespace UnityEngine
{
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

		public Vector3 size { get => extents * 2f; set => extents = value * 0.5f; }
		public Vector3 min => center - extents;
		public Vector3 max => center + extents;

		public void Encapsulate(Vector3 point)
		{
			Vector3 lo = Vector3.Min(min, point), hi = Vector3.Max(max, point);
			center = (lo + hi) * 0.5f;
			extents = (hi - lo) * 0.5f;
		}
	}

	public struct Ray
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction) { m_Origin = origin; m_Direction = direction.normalized; }

		public Vector3 origin { get => m_Origin; set => m_Origin = value; }
		public Vector3 direction { get => m_Direction; set => m_Direction = value.normalized; }
		public Vector3 GetPoint(float distance) => m_Origin + m_Direction * distance;
	}
}
