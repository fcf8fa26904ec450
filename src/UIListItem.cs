/*
 * Base row for UIList that caches its RectTransform on first use and leaves SetData and delete
 * handling to subclasses.
 */
using UnityEngine;

public class UIListItem : MonoBehaviour
{
  public RectTransform RectTransform
  {
    get
    {
      if (mRectTransform == null)
      {
        mRectTransform = GetComponent<RectTransform>();
      }
      return mRectTransform;
    }
  }
  private RectTransform mRectTransform;

  public void SetAnchoredPosition(Vector3 position)
  {
    // The Vector3 converts to a Vector2, dropping z.
    RectTransform.anchoredPosition = position;
  }

  public virtual void SetData(Data data)
  {
  }

  public virtual void OnDeletePressed()
  {
  }
}
