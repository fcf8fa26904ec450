/*
 * Singleton panel that shows one of several content sets. Show activates only the content objects
 * tagged with the requested set, copies the set's title and icon, and matches the panel's geometry
 * to the set's placeholder. It then scrolls to the top and subscribes to the orientation swapper's
 * finished event, so the panel re-copies the placeholder after layouts move. Dismiss raises
 * DismissedEvent, hides the panel and unsubscribes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InfoBox : MonoBehaviour
{
  public enum ContentSets
  {
    Welcome,
    General,
    MainModeInstructions,
    ManageModeInstructions,
    OriginalListError,
  };

  [System.Serializable]
  public struct ContentObject
  {
    public ContentSets ContentSet;
    public GameObject GameObject;
  }

  [System.Serializable]
  public struct ContentSet
  {
    public ContentSets Set;
    public string Title;
    public Sprite Icon;
    /// <summary>
    /// Source of the panel's position, size and rotation, re-read after each orientation swap.
    /// </summary>
    public RectTransform PlaceholderRectTransform;
  }

  public static InfoBox Instance = null;
  public Text TitleText;
  public Image IconImage;
  public RectTransform PanelRectTransform;
  public List<ContentSet> ContentSetList = new List<ContentSet>();
  public string DismissedEvent = "InfoBoxDismissed";
  public List<ContentObject> ContentObjects = new List<ContentObject>();
  public ScrollRect ScrollRect;

  private RectTransform mCurrentPlaceholderRectTransform;

  void Awake()
  {
    if (Instance == null)
    {
      Instance = this;
    }
    else if (Instance != this)
    {
      Destroy(gameObject);
    }
  }

  public void Show(ContentSets content)
  {
    SetContent(content);
    ContentSet set = GetContentSet(content);
    TitleText.text = set.Title;
    IconImage.sprite = set.Icon;
    mCurrentPlaceholderRectTransform = set.PlaceholderRectTransform;
    CopyCurrentPlaceholderRectTransform();
    ScrollToTop();
    gameObject.SetActive(true);
    OrientationRectTransformSwapper.OnOrientationRectTransformSwapFinished += OnOrientationRectTransformSwapFinished;
  }

  private void CopyCurrentPlaceholderRectTransform()
  {
    PanelRectTransform.anchoredPosition = mCurrentPlaceholderRectTransform.anchoredPosition;
    PanelRectTransform.sizeDelta = mCurrentPlaceholderRectTransform.sizeDelta;
    PanelRectTransform.eulerAngles = mCurrentPlaceholderRectTransform.eulerAngles;
  }

  /// <summary>
  /// Linear search in which the first entry with a matching Set wins. A missing set logs an error
  /// and returns a default ContentSet with all fields null.
  /// </summary>
  private ContentSet GetContentSet(ContentSets set)
  {
    int count = ContentSetList.Count;
    for (int i = 0; i < count; i++)
    {
      if (ContentSetList[i].Set == set)
      {
        return ContentSetList[i];
      }
    }
    Debug.LogError("Error! Looked for a content set that doesn't exist");
    return new ContentSet();
  }

  public void OnOkayPressed()
  {
    Dismiss();
  }

  public void OnClosePressed()
  {
    Dismiss();
  }

  public void Dismiss()
  {
    EventManager.TriggerEvent(DismissedEvent);
    gameObject.SetActive(false);
    OrientationRectTransformSwapper.OnOrientationRectTransformSwapFinished -= OnOrientationRectTransformSwapFinished;
  }

  private void SetContent(ContentSets contentSet)
  {
    for (int i = 0; i < ContentObjects.Count; i++)
    {
      bool show = (contentSet == ContentObjects[i].ContentSet);
      ContentObjects[i].GameObject.SetActive(show);
    }
  }

  private void ScrollToTop()
  {
    // Forces a layout pass so newly activated content has its size before the scroll position is
    // set; 1 is the top.
    Canvas.ForceUpdateCanvases();
    ScrollRect.verticalNormalizedPosition = 1.0f;
  }

  private void OnOrientationRectTransformSwapFinished()
  {
    CopyCurrentPlaceholderRectTransform();
  }

  /// <summary>
  /// The event is static, so the handler must be removed here or the event would keep referencing
  /// this destroyed component.
  /// </summary>
  void OnDestroy()
  {
    OrientationRectTransformSwapper.OnOrientationRectTransformSwapFinished -= OnOrientationRectTransformSwapFinished;
  }
}
