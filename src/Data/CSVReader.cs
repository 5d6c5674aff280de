/*
 * Reads a CSV table from Resources into one dictionary per row, keyed by the header's column
 * names. A cell that is a whole number is stored as an int, any other cell as a string.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Data
{
    public static class CSVReader
    {
        /// <summary>
        /// Throws when the resource is missing, so the readers' catch blocks log the path.
        /// </summary>
        public static List<Dictionary<string, object>> Read(string resourcePath)
        {
            TextAsset asset = Resources.Load<TextAsset>(resourcePath);
            if (asset == null)
            {
                throw new System.IO.FileNotFoundException("No table at " + resourcePath);
            }
            List<Dictionary<string, object>> rows = new List<Dictionary<string, object>>();
            string[] lines = asset.text.Replace("\r", "").Split('\n');
            if (lines.Length == 0)
            {
                return rows;
            }
            string[] header = lines[0].Split(',');
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                {
                    continue;
                }
                string[] cells = lines[i].Split(',');
                Dictionary<string, object> row = new Dictionary<string, object>();
                for (int j = 0; j < header.Length && j < cells.Length; j++)
                {
                    string cell = cells[j].Trim();
                    int number;
                    row[header[j].Trim()] = int.TryParse(cell, out number) ? (object)number : cell;
                }
                rows.Add(row);
            }
            return rows;
        }
    }
}
