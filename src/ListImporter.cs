/*
 * Reads a text file into a list with one entry per line. It returns null when the path is empty or
 * no file exists there, so callers must check for null.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class ListImporter
{
    public static List<string> ImportStringList(string importPath)
    {
        if (importPath.Length > 0 && File.Exists(importPath))
        {
            return new List<string>(System.IO.File.ReadAllLines(importPath));
        }
        else
        {
            return null;
        }
    }
}
