/*
 * Replaces a Dropdown's options with a list of strings or with an enum's names, so option index i
 * shows string i.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class UIUtility
{
  public static void FillDropdownWithEnum(Dropdown dropdown, Type enumType)
  {
    // Enum.GetNames returns names in ascending value order, and a non-enum type throws
    // ArgumentException.
    List<string> names = new List<string>(Enum.GetNames(enumType));
    FillDropdownWithStrings(dropdown, names);
  }

  public static void FillDropdownWithStrings(Dropdown dropdown, List<string> strings)
  {
    dropdown.ClearOptions();
    List<Dropdown.OptionData> optionsList = new List<Dropdown.OptionData>();

    for (int i = 0; i < strings.Count; i++)
    {
      Dropdown.OptionData optionData = new Dropdown.OptionData(strings[i]);
      optionsList.Add(optionData);
    }

    dropdown.AddOptions(optionsList);
  }
}
