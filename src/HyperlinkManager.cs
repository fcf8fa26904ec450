/*
 * Opens the given URL through Application.OpenURL, giving UI buttons a method to bind a link to.
 */
using UnityEngine;

public class HyperlinkManager : MonoBehaviour {

  public void OpenHyperlink(string url)
  {
    Application.OpenURL(url);
  }
}
