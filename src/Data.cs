/*
 * Base record carrying a Guid; UIList keys its rows by it and rejects Guid.Empty.
 */
using System;
using UnityEngine;

[Serializable]
public class Data
{
  public Guid Guid;
}
