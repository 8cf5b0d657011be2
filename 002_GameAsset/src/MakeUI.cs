/*
 * Builds one textured quad as a new child of this object and returns the child's transform. The
 * mesh has four vertices and two triangles, uses the shared main_material, and has shadows turned
 * off. When _collidersize is positive it also gets a trigger sphere collider, and when _scriptname
 * is not null it gets a component added by that name.
 */
using UnityEngine;

public class MakeUI : MonoBehaviour {
	public	Material	main_material;
	void	Start () {
	}
	public	Transform	CreatCustomPlane (Vector2 _size, float _collidersize, Vector3 _pos, Vector2 _leftbottomUV, Vector2 _rightupUV, string _name, string _scriptname, float _skew) {
			GameObject	makenewobject = new GameObject (_name);
			MeshFilter	makenewMTobject = makenewobject.AddComponent ("MeshFilter") as MeshFilter;
			Mesh		newMesh = new Mesh ();
			// A zero or negative _collidersize means no collider is added, so the plane cannot
			// receive trigger contacts.
			if (_collidersize > 0) {
				SphereCollider	checkTouchObject = makenewobject.AddComponent ("SphereCollider") as SphereCollider;
				checkTouchObject.radius = _collidersize;
				checkTouchObject.isTrigger = true;
			}
			makenewobject.AddComponent ("MeshRenderer");
			// Vertices run top-left, top-right, bottom-left, bottom-right around the origin, and
			// _skew moves only the top edge by half its value. Example: size (2,2) with skew 1
			// gives top corners (-0.5,1) and (1.5,1), and bottom corners (-1,-1) and (1,-1).
			newMesh.vertices = new Vector3[]{
				new Vector3 (-_size.x + _skew, _size.y, 0) * 0.5f,
				new Vector3 (_size.x + _skew, _size.y, 0) * 0.5f,
				new Vector3 (-_size.x, -_size.y, 0) * 0.5f,
				new Vector3 (_size.x, -_size.y, 0) * 0.5f};
			// The UV order matches the vertex order, so _leftbottomUV maps to the bottom-left
			// corner and _rightupUV to the top-right corner.
			newMesh.uv = new Vector2[] {
				new Vector2 (_leftbottomUV.x, _rightupUV.y),
				new Vector2 (_rightupUV.x, _rightupUV.y),
				new Vector2 (_leftbottomUV.x, _leftbottomUV.y),
				new Vector2 (_rightupUV.x, _leftbottomUV.y)};
			Renderer	myRenderer = makenewobject.renderer;
			myRenderer.receiveShadows = false;
			myRenderer.castShadows = false;
			myRenderer.sharedMaterial = main_material;
			newMesh.triangles = new int[]{0, 1, 2, 2, 1, 3};
			newMesh.RecalculateNormals ();
			makenewMTobject.mesh = newMesh;
			// The new object starts at the origin, so this sets its world position to _pos.
			// Setting the parent afterwards keeps that world position.
			makenewobject.transform.position += _pos;
			makenewobject.transform.parent = transform;
			makenewobject.layer = gameObject.layer;
			if (_scriptname != null) {
				makenewobject.AddComponent (_scriptname);
			}
			return makenewobject.transform;
	}
}
