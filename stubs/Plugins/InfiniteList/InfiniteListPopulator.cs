// Stand-in for the infinite-list add-on of the NGUI kit (a scrolling list that fills its rows through its
// owner). It lives beside the network library's stand-in because it hands each row to its owner in an
// ActionParam. InitNew makes one row per entry of the list, a copy of `itemPrefab`, one under the other
// `cellHeight` apart, and sends the owner "RefreshItem" with the row ("item") and its entry ("dataIndex").
using System.Collections.Generic;
using UnityEngine;

public class InfiniteListPopulator : MonoBehaviour
{
	public GameObject itemPrefab;
	public float cellHeight = 100f;

	List<Transform> mRows = new List<Transform>();
	Vector3 mStart;

	void Awake()
	{
		mStart = transform.localPosition;
	}

	public void InitNew(List<int> dataList, GameObject target)
	{
		foreach (Transform row in mRows)
			if (row != null) Destroy(row.gameObject);
		mRows.Clear();
		transform.localPosition = mStart;

		for (int i = 0; i < dataList.Count; i++)
		{
			Transform row = NGUITools.AddChild(gameObject, itemPrefab).transform;
			row.name = "item" + i;
			row.localPosition = new Vector3(0f, -cellHeight * i, 0f);
			mRows.Add(row);

			ActionParam param = new ActionParam();
			param["item"] = row;
			param["dataIndex"] = dataList[i];
			target.SendMessage("RefreshItem", param, SendMessageOptions.DontRequireReceiver);
		}
	}

	// Scrolls the list so that the row at the index is at the top.
	public void Jump(int index)
	{
		transform.localPosition = mStart + new Vector3(0f, cellHeight * index, 0f);
	}
}
