/*
 * Main-mode screen that shows the current Thing and forwards button presses to ThingManager.
 * SetCurrentThingUI activates exactly one of the done, accepted or browsing groups, and runs the
 * outline colour cycle only while the thing is accepted. Deleting a thing goes through
 * ConfirmationBox events, which are subscribed on request and removed by whichever answer arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainModeScreen : MonoBehaviour
{
  public Text SelectedTaskText;
  public GameObject DoneObjects;
  public GameObject BrowsingObjects;
  public GameObject AcceptedObjects;
  public ColourCycle TextOutlineColourCycle;

  public void SetCurrentThingUI(Thing currentThing)
  {
    if (currentThing != null)
    {
      SelectedTaskText.text = currentThing.Text;
      // Done is checked first, so a thing that is both done and accepted shows the done group.
      if (currentThing.Done)
      {
        DoneObjects.SetActive(true);
        AcceptedObjects.SetActive(false);
        BrowsingObjects.SetActive(false);
        TextOutlineColourCycle.Stop();
      }
      else if (currentThing.Accepted)
      {
        DoneObjects.SetActive(false);
        AcceptedObjects.SetActive(true);
        BrowsingObjects.SetActive(false);
        TextOutlineColourCycle.Go();
      }
      else
      {
        DoneObjects.SetActive(false);
        AcceptedObjects.SetActive(false);
        BrowsingObjects.SetActive(true);
        TextOutlineColourCycle.Stop();
      }
    }
    else
    {
      // A null thing hides all three groups and stops the cycle.
      SelectedTaskText.text = "List of things is empty.";
      DoneObjects.SetActive(false);
      AcceptedObjects.SetActive(false);
      BrowsingObjects.SetActive(false);
      TextOutlineColourCycle.Stop();
    }
  }

  public void OnCancelPressed()
  {
    ThingManager.Instance.SetCurrentThingAccepted(false);
  }

  public void OnAcceptPressed()
  {
    ThingManager.Instance.SetCurrentThingAccepted(true);
  }

  public void OnDonePressed()
  {
    ThingManager.Instance.SetCurrentThingDone(true);
  }

  public void OnPassPressed()
  {
    ThingManager.Instance.SelectRandomThing();
  }

  public void OnNotApplicablePressed()
  {
    ConfirmationBox.Instance.Show("This suggestion will be deleted and not shown again. Are you sure?");
    // Both events are subscribed, and each handler removes both, so one answer is handled and the
    // other event no longer reaches this screen.
    StartListeningToNotApplicableConfirmationBox();
  }

  private void OnNotApplicableConfirmed()
  {
    StopListeningToNotApplicableConfirmationBox();
    ThingManager.Instance.DeleteCurrentThing();
    ThingManager.Instance.SelectRandomThing();
  }

  private void OnNotApplicableCancelled()
  {
    StopListeningToNotApplicableConfirmationBox();
  }

  void StartListeningToNotApplicableConfirmationBox()
  {
    EventManager.StartListening(ConfirmationBox.Instance.CancelledEvent, OnNotApplicableCancelled);
    EventManager.StartListening(ConfirmationBox.Instance.ConfirmedEvent, OnNotApplicableConfirmed);
  }

  void StopListeningToNotApplicableConfirmationBox()
  {
    EventManager.StopListening(ConfirmationBox.Instance.CancelledEvent, OnNotApplicableCancelled);
    EventManager.StopListening(ConfirmationBox.Instance.ConfirmedEvent, OnNotApplicableConfirmed);
  }

  public void OnNewDayPressed()
  {
    // Also dismisses the InfoBox, which raises its DismissedEvent.
    ThingManager.Instance.OnNewDay();
    InfoBox.Instance.Dismiss();
  }
}
