/*
 * Checks that MakeUI.CreatCustomPlane builds a child quad mesh with its UVs, a trigger sphere, the
 * shared material and a FadeOut component, placed at the given world point and on the maker's
 * layer.
 */
using UnityEngine;
using Xunit;

public class MakeUITests
{
	[Fact]
	public void BuildsATexturedQuadUnderItself()
	{
		EngineHost.Reset();
		var maker = new GameObject("maker") { layer = 5 };
		maker.transform.position = new Vector3(10f, 0f, 0f);
		var make = maker.AddComponent<MakeUI>();
		make.main_material = new Material();

		Transform plane = make.CreatCustomPlane(new Vector2(2f, 4f), 1.5f, new Vector3(1f, 2f, 0f),
			new Vector2(0f, 0f), new Vector2(0.5f, 1f), "plane", "FadeOut", 1f);

		Assert.Equal(maker.transform, plane.parent);
		// The maker sits at x = 10, yet the plane lands exactly on the given point, so that point
		// is a world position and not an offset from the parent.
		Assert.Equal(new Vector3(1f, 2f, 0f), plane.position);
		Assert.Equal(5, plane.gameObject.layer);
		Mesh mesh = plane.GetComponent<MeshFilter>().mesh;
		// The 2 by 4 size gives half-height 2: the bottom edge runs from -1 to 1, and the top edge
		// has the same width but is shifted right by 0.5.
		Assert.Equal(new[] { new Vector3(-0.5f, 2f, 0f), new Vector3(1.5f, 2f, 0f), new Vector3(-1f, -2f, 0f), new Vector3(1f, -2f, 0f) }, mesh.vertices);
		Assert.Equal(new[] { new Vector2(0f, 1f), new Vector2(0.5f, 1f), new Vector2(0f, 0f), new Vector2(0.5f, 0f) }, mesh.uv);
		// Two triangles share the edge between vertices 1 and 2 and together cover the quad.
		Assert.Equal(new[] { 0, 1, 2, 2, 1, 3 }, mesh.triangles);
		SphereCollider touch = plane.GetComponent<SphereCollider>();
		Assert.Equal(1.5f, touch.radius);
		Assert.True(touch.isTrigger);
		Renderer look = plane.renderer;
		Assert.Same(make.main_material, look.sharedMaterial);
		Assert.False(look.castShadows);
		Assert.NotNull(plane.GetComponent<FadeOut>());
	}
}
