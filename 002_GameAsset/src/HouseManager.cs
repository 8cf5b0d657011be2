using UnityEngine;

/// <summary>
/// The house's building objects (on the object tagged "houseObjPoint"): one child per building
/// index ("build" + index) holding one child per level ("lv" + level), of which only the
/// building's level shows; and the day or night look of the house.
/// </summary>
public class HouseManager : MonoBehaviour
{
	public bool isNight { get; private set; }
	public int[] buildLevel = new int[MAX.BUILD];

	/// <summary> Shows the building at its new level (the screen that calls plays the effect). </summary>
	public void SetBuildLevelupObj(int _index, int _level, bool _effect)
	{
		if (_index < 0 || _index >= buildLevel.Length) return;
		buildLevel[_index] = _level;
		Transform build = transform.Find("build" + _index);
		if (build == null) return;
		for (int lv = 1; lv <= MAX.BUILD_LEVEL; ++lv)
		{
			Transform obj = build.Find("lv" + lv);
			if (obj != null) obj.gameObject.SetActive(lv == _level);
		}
	}

	/// <summary> Night look: the house's lights ("light" children) come on. </summary>
	public void SetNight()
	{
		isNight = true;
		Transform lights = transform.Find("light");
		if (lights != null) lights.gameObject.SetActive(true);
	}
}
