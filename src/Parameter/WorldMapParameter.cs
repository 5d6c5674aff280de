/*
 * Stores every map (mission) of the world in a list indexed by map id and derives area data from
 * the maps' area ids. Maps are inserted with SetWorldMapParameter and the total is set with
 * SetMapCount. Init must then run once, after both, to fill firstMissionsArea (the index where
 * each area begins) and missionCountInAreas (how many missions each area holds). The area queries
 * read those lists, and calling Init a second time appends another copy of the data.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Parameter
{
    public class WorldMapParameter
    {
        private static WorldMapParameter instance;

        private int mapCount = 0;
        private List<MapInfo> listMap = new List<MapInfo>();    //save info all map in this world

        //======================= Area =========================
        private List<int> firstMissionsArea = new List<int>();
        private List<int> missionCountInAreas = new List<int>();

        /*============================================
            Implement
        ============================================= */
        public static WorldMapParameter Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new WorldMapParameter();
                }

                return instance;
            }
        }

        public void SetWorldMapParameter(MapInfo map)
        {
            // List.Insert puts the map at index map.id and shifts later entries up. An id greater
            // than the number of maps already stored throws ArgumentOutOfRangeException.
            listMap.Insert(map.id, map);
        }

        public void Init()
        {
            //Create info of areas
            CalculatorFirstMissionsArea();
        }

        public List<MapInfo> GetListMap()
        {
            return listMap;
        }

        //get info of map by id
        public MapInfo GetMapInfo(int id)
        {
            // Ids at or past the count yield default(MapInfo), while a negative id reaches the
            // indexer and throws.
            return id < listMap.Count ? listMap[id] : default(MapInfo);
        }


        public int GetMapCount()
        {
            return mapCount;
        }

        public void SetMapCount(int count)
        {
            // Any count below 1 is stored as 0.
            mapCount = (count < 1 ? 0 : count);
        }

        public int GetStarCountRequirement(int mapId)
        {
            if (IsValidMapId(mapId))
            {
                return listMap[mapId].starCountRequirement;
            }
            return 0;
        }

        /// <summary>
        /// Is mission is first mission in a area?
        /// </summary>
        /// <param name="mapId">index mission in Json</param>
        /// <returns></returns>
        public bool IsFirstMissionOfArea(int mapId)
        {
            if (IsValidMapId(mapId))
            {
                return firstMissionsArea.Contains(mapId);
            }
            return false;
        }

        /// <summary>
        /// Get mission count of the area that holds a mission
        /// </summary>
        /// <param name="mapId">index mission in Json</param>
        /// <returns></returns>
        public int GetMissionCountInAreas(int mapId)
        {
            if (IsValidMapId(mapId))
            {
                return missionCountInAreas[GetAreaId(mapId)];
            }
            Debug.LogError("Out of range");
            return 0;
        }

        /// <summary>
        /// Get area id (index in Json) by Id map
        /// </summary>
        /// <param name="mapId">index mission in Json</param>
        /// <returns></returns>
        public int GetAreaId(int mapId)
        {
            if (IsValidMapId(mapId))
            {
                return GetMapInfo(mapId).areaId;
            }
            Debug.LogError("Out of range");
            return 0;
        }

        private void CalculatorFirstMissionsArea()
        {
            int areaId = 0;

            // Scans in list order for the first map of area 0, then area 1, and so on. Areas must
            // therefore appear in ascending order from 0 with no gaps, since a missing area id
            // stops every later match. For example, area ids 0,0,1,1,1,2 give first missions 0, 2
            // and 5.
            for (int i = 0; i < listMap.Count; i++)
            {
                if (listMap[i].areaId == areaId)
                {
                    firstMissionsArea.Add(i);
                    areaId++;
                }
            }

            CalculatorMissionCountInAreas();
        }

        private void CalculatorMissionCountInAreas()
        {
            for (int i = 0; i < firstMissionsArea.Count - 1; i++)
            {
                // Each area's size is the distance to the next area's first mission, so first
                // missions 0, 2 and 5 add sizes 2 and 3.
                missionCountInAreas.Add(firstMissionsArea[i + 1] - firstMissionsArea[i]);
            }

            // The last area runs to mapCount rather than to the list length, so with mapCount 6 it
            // holds 6 - 5 = 1 mission. With no maps the list is empty and indexing Count - 1
            // throws.
            missionCountInAreas.Add(mapCount - firstMissionsArea[firstMissionsArea.Count - 1]);
        }
        private bool IsValidMapId(int mapId)
        {
            if (mapId < 0 || mapId >= listMap.Count)
            {

                return false;
            }
            return true;
        }
    }
}
