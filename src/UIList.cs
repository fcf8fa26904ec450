/*
 * Keeps one instantiated row per Data, keyed by Guid: Fill rebuilds all rows, Add clones the
 * template row under the content transform, and Delete removes one row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIList : MonoBehaviour
{
  public Dictionary<Guid, UIListItem> itemDict = new Dictionary<Guid, UIListItem>();

	public UIListItem UIListItem;
  public RectTransform UIListContentRectTransform;

  public void Fill(List<Data> dataList)
  {
    Clear();
    for (int i = 0; i < dataList.Count; i++)
    {
      Add(dataList[i]);
    }
  }

  void Clear()
  {
    var enumerator = itemDict.GetEnumerator();
    while (enumerator.MoveNext())
    {
      // DestroyImmediate removes old rows at once, before Fill adds new ones in the same frame.
      DestroyImmediate(enumerator.Current.Value.gameObject);
    }
    itemDict.Clear();
  }

  public void Delete(Data data)
  {
    // Throws KeyNotFoundException for a Guid not in the list.
    Destroy(itemDict[data.Guid].gameObject);
    itemDict.Remove(data.Guid);
  }

  public UIListItem Add(Data data)
  {
    if (data.Guid == Guid.Empty)
    {
      Debug.LogError("Cannot add data to list, guid is empty.");
      return null;
    }

    UIListItem item = Instantiate(UIListItem, UIListContentRectTransform);
    item.SetData(data);
    item.gameObject.SetActive(true);

    // Guids must be unique, because Dictionary.Add throws on a repeat.
    itemDict.Add(data.Guid, item);
    return item;
  }
}
