/*
 * The enemy paths of the map: each gate has Config.LineCount lanes. It also shows the shadow road
 * that previews where the next wave will come from. A gate of the map (a child of its
 * MapGateController) holds its path points as children, from the spawn point to the end; lane 0
 * runs through them and the other lanes run beside it, lineSpacing apart.
 */
using System.Collections.Generic;
using Middle;
using UnityEngine;

namespace Gameplay
{
    public class LineManager : MonoBehaviour
    {
        /// <summary>One lane: its start, its path points and its length.</summary>
        public class LineData
        {
            public Vector3 Position;
            public Vector3[] Path;
            public float Length;
        }

        public static LineManager Current { get; set; }

        [SerializeField]
        private float lineSpacing = 0.25f;

        private List<List<LineData>> lines;
        private readonly List<LineRenderer> shadowRoads = new List<LineRenderer>();

        private void Awake()
        {
            Current = this;
        }

        public LineData GetLine(int gate, int lineIndex)
        {
            ReadLines();
            return lines[gate][lineIndex];
        }

        private void ReadLines()
        {
            if (lines != null)
            {
                return;
            }
            lines = new List<List<LineData>>();
            shadowRoads.Clear();
            foreach (GameObject gate in FindObjectOfType<MapGateController>().gates)
            {
                List<Vector3> points = new List<Vector3>();
                foreach (Transform point in gate.transform)
                {
                    points.Add(point.position);
                }
                List<LineData> lanes = new List<LineData>();
                for (int lane = 0; lane < Config.Instance.LineCount; lane++)
                {
                    // Lane 0 is the middle one, then one on each side in turn: 0, +1, -1, +2 ...
                    float offset = (lane + 1) / 2 * lineSpacing * (lane % 2 == 1 ? 1 : -1);
                    lanes.Add(MakeLine(points, offset));
                }
                lines.Add(lanes);
                shadowRoads.Add(gate.GetComponent<LineRenderer>());
            }
        }

        private static LineData MakeLine(List<Vector3> points, float offset)
        {
            Vector3[] shifted = new Vector3[points.Count];
            for (int i = 0; i < points.Count; i++)
            {
                Vector3 direction = (points[Mathf.Min(i + 1, points.Count - 1)] - points[Mathf.Max(i - 1, 0)]).normalized;
                shifted[i] = points[i] + new Vector3(-direction.y, direction.x, 0) * offset;
            }
            LineData line = new LineData { Position = shifted[0], Path = new Vector3[points.Count - 1] };
            for (int i = 1; i < shifted.Length; i++)
            {
                line.Path[i - 1] = shifted[i];
                line.Length += Vector3.Distance(shifted[i - 1], shifted[i]);
            }
            return line;
        }

        public void StartShadowRoad(bool haveFlyEnemy)
        {
            ReadLines();
            for (int gate = 0; gate < shadowRoads.Count; gate++)
            {
                LineRenderer road = shadowRoads[gate];
                if (road == null)
                {
                    continue;
                }
                LineData line = lines[gate][0];
                road.positionCount = line.Path.Length + 1;
                road.SetPosition(0, line.Position);
                for (int i = 0; i < line.Path.Length; i++)
                {
                    road.SetPosition(i + 1, line.Path[i]);
                }
                road.enabled = true;
            }
        }

        public void StopShadowRoad()
        {
            foreach (LineRenderer road in shadowRoads)
            {
                if (road != null)
                {
                    road.enabled = false;
                }
            }
        }

        public void Reload()
        {
            StopShadowRoad();
        }
    }
}
