/*
 * Reads the selected map's wave table into GameData (the enemies of each wave, the start health and
 * money, the time between waves). Parameters/wave_setting holds the start values per map and
 * battle level; Parameters/Waves/map_N holds map N's enemies per level and wave, in order, each
 * with its time (ms from the wave's start), enemy id and gate.
 */
using System;
using System.Collections.Generic;
using Gameplay;
using UnityEngine;

namespace Data
{
    public class ReadDataWave : SingletonMonoBehaviour<ReadDataWave>
    {
        private void Awake()
        {
            Read();
        }

        /// <summary>Reads the table again when the battle restarts.</summary>
        public void Reload()
        {
            Read();
        }

        private void Read()
        {
            GameData gameData = GameData.Instance;
            int level = (int)gameData.BattleLevel;
            string filePath = "Parameters/wave_setting";
            try
            {
                foreach (Dictionary<string, object> row in CSVReader.Read(filePath))
                {
                    if ((int)row["map_id"] == gameData.MapID && (int)row["level"] == level)
                    {
                        gameData.TotalHealth = (int)row["health"];
                        gameData.Money = (int)row["money"];
                        gameData.DeltaTimeWave = (int)row["delta_time_wave"];
                    }
                }
                filePath = "Parameters/Waves/map_" + gameData.MapID;
                List<int> counts = new List<int>();
                foreach (Dictionary<string, object> row in CSVReader.Read(filePath))
                {
                    if ((int)row["level"] != level)
                    {
                        continue;
                    }
                    int wave = (int)row["wave"];
                    while (counts.Count <= wave)
                    {
                        counts.Add(0);
                    }
                    gameData.SetEnemyData(wave, counts[wave]++, (int)row["time"], (int)row["id"], (int)row["gate"]);
                }
            }
            catch (Exception)
            {
                Debug.LogError("File " + filePath + ".csv is missing or not in the expected format.");
                throw;
            }
        }
    }
}
