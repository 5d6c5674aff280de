/*
 * Loads the global game settings into Config and the world map table into WorldMapParameter when
 * the object awakes, with config first and map second. Both readers log the table path and rethrow
 * on a missing file, a missing column or a mistyped cell, so a config failure also skips the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Middle;

namespace Data
{
    public class ReadDataWorldMapAndConfig : MonoBehaviour
    {
        void Awake()
        {
            ReadGameConfig();
            ReadWorldMapParameter();
        }

        /// <summary>
        /// Every row overwrites the same Config fields, so the last row wins, and a table with no
        /// rows leaves Config unchanged.
        /// </summary>
        void ReadGameConfig()
        {
            string filePath = "Parameters/game_config";
            try
            {
                List<Dictionary<string, object>> data = CSVReader.Read(filePath);
                for (var i = 0; i < data.Count; i++)
                {
                    Config.Instance.SlotCount = (int)data[i]["slot_count"];
                    Config.Instance.LineCount = (int)data[i]["line_count"];
                    Config.Instance.MapCount = (int)data[i]["map_count"];
                    Config.Instance.PixelPerUnit = (int)data[i]["pixel_per_unit"];
                    Config.Instance.ItemCount = (int)data[i]["item_count"];
                    Config.Instance.EarlyCallMoney = (int)data[i]["early_call_money"];
                }
            }
            catch (Exception)
            {
                Debug.LogError("File " + filePath + ".csv không tồn tại hoặc dữ liệu trong file không đúng định dạng.");
                throw;
            }
        }
        void ReadWorldMapParameter()
        {
            string filePath = "Parameters/world_map_parameter";
            try
            {
                List<Dictionary<string, object>> data = CSVReader.Read(filePath);
                // The row count is passed before any map row is stored; for example, a 12-row
                // table announces 12 maps first.
                Parameter.WorldMapParameter.Instance.SetMapCount(data.Count);
                for (var i = 0; i < data.Count; i++)
                {
                    Parameter.MapInfo mapInfo = new Parameter.MapInfo();
                    mapInfo.id = (int)data[i]["map_id"];
                    mapInfo.name = (string)data[i]["name"];
                    mapInfo.areaId = (int)data[i]["area_id"];
                    mapInfo.starCountRequirement = (int)data[i]["star_requirement"];
                    mapInfo.description = (string)data[i]["description"];

                    Parameter.WorldMapParameter.Instance.SetWorldMapParameter(mapInfo);
                }
                // Called once, only after every row has been stored. A failing row skips it by
                // jumping to the catch.
                Parameter.WorldMapParameter.Instance.Init();
            }
            catch (Exception)
            {
                Debug.LogError("File " + filePath + ".csv không tồn tại hoặc dữ liệu trong file không đúng định dạng.");
                throw;
            }
        }
    }
}
