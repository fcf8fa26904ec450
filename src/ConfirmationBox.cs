/*
 * Singleton yes/no dialog: Show sets the question and activates the box, and each button raises a
 * named EventManager event before hiding it. Callers learn the answer by listening for those
 * events.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmationBox : MonoBehaviour
{
  public static ConfirmationBox Instance = null;

  public Text QuestionText;

  public string CancelledEvent = "ConfirmationBoxCancelled";
  public string ConfirmedEvent = "ConfirmationBoxConfirmed";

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

  public void Show(string questionText)
  {
    QuestionText.text = questionText;
    gameObject.SetActive(true);
  }

  public void OnConfirmPressed()
  {
    EventManager.TriggerEvent(ConfirmedEvent);
    gameObject.SetActive(false);
  }

  public void OnCancelPressed()
  {
    EventManager.TriggerEvent(CancelledEvent);
    gameObject.SetActive(false);
  }

  /// <summary>
  /// Closing counts as a cancel.
  /// </summary>
  public void OnClosePressed()
  {
    EventManager.TriggerEvent(CancelledEvent);
    gameObject.SetActive(false);
  }
}
