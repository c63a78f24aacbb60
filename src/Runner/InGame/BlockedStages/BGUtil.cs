/*
 * Holds a fixed table of six building names keyed by name; oldBuildings builds a new list of the
 * keys on every read, so changing that list leaves the table untouched.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Runner.InGame.BlockedStages
{
    public static class BGUtil
    {
        public static readonly Dictionary<string, string> oldBuildingConvertTable = new Dictionary<string, string>() {
            {"bldg1","bldg1"},
            {"bldg2","bldg2"},
            {"bldg3","bldg3"},
            {"bldg4","bldg4"},
            {"bldg5","bldg5"},
            {"bldg6","bldg6"},
        };

        public static List<string> oldBuildings {
            get { return new List<string>(oldBuildingConvertTable.Keys); }
        }

        public static GameObject LoadBGBlock(string name) {
            return null;
        }

        public static GameObject LoadBuilding(string name) {
            return null;
        }
    }
}
