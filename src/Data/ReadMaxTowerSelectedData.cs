/*
 * Reads the selected level's tower limit into Config.NumberTowerCanBuy. The value comes from that
 * level's map table, or from the custom table when custom enemy waves are enabled in TestConfig.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MyCustom;
using Middle;

namespace Data
{
    public class ReadMaxTowerSelectedData : CustomMonoBehaviour
    {
        public void ReadMaxtowerSelected()
        {
            // For example, a selected level of 3 gives "Parameters/map_3".
            string filePath = "Parameters/map_" + Config.Instance.currentMapLevelSelected;
            if (Singleton<TestConfig>.Instance.CustomEnemyWave)
            {
                filePath = "Parameters/custom";
            }
            try
            {
                List<Dictionary<string, object>> data = CSVReader.Read(filePath);
                // Only the first row's max_tower is used. An empty table throws at data[0] and
                // ends in the catch.
                Config.Instance.NumberTowerCanBuy = (int)data[0]["max_tower"];
            }
            catch (Exception)
            {
                Debug.LogError("File " + filePath + ".csv không tồn tại hoặc dữ liệu trong file không đúng định dạng.");
                throw;
            }
        }
    }
}
