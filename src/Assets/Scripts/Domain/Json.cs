/*
 * Plain data classes filled from JSON, plus a few helpers that derive values from them. Pack
 * pricing and total rewards read per-star reward amounts from Constants.GetRewardsByPack for the
 * pack number, and the price builds on the total reward. Offer timing compares against the current
 * UTC clock. Tree state checks each floor's fixed set against floor sizes held by the StateHolder
 * singleton's Index, so that singleton must be ready before open or empty floors are asked for.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Grid;
using Gamelogic.Grids;

namespace Assets.Scripts.Domain
{
    public class JsonBuildValues
    {
        public int bundleVersionCode;
        public string bundleVersion;
    }

    public class JsonDevSettings
    {
        public bool canSaveGame = true;
    }

    public class JsonPackPartInfo
    {
        public int packNumber;
        public int packPart;
        public int star1Levels;
        public int star2Levels;
        public int star3Levels;

        /// <summary>
        /// The price is 70% of the total reward, moved by four first-star rewards depending on the
        /// part, then cut down to tens. With rewards {10,20,30} and 3/2/1 levels the total is 100,
        /// scaled to 70; part 0 of pack 2 adds 40 for 110, while part 1 subtracts 40 for 30.
        /// </summary>
        public int GetPrice()
        {
            var rewards = Constants.GetRewardsByPack(packNumber);
            var totalReward = GetTotalReward();
            totalReward = (int) Math.Round(totalReward*0.7f);
            // Part 0 of pack 1 keeps the plain scaled value, and parts other than 0 and 1 are
            // never adjusted.
            var isFirstPart = packNumber == 1 && packPart == 0;
            if (!isFirstPart)
            {
                if (packPart == 0)
                {
                    totalReward += 4*rewards[0];
                }
                else if (packPart == 1)
                {
                    totalReward -= 4*rewards[0];
                }
            }

            return RoundToLowerTens(totalReward);
        }

        public int GetTotalReward()
        {
            var rewards = Constants.GetRewardsByPack(packNumber);
            var sum = star1Levels*rewards[0] + star2Levels*rewards[1] + star3Levels*rewards[2];
            return sum;
        }

        public int GetStarsNumber()
        {
            return star1Levels + star2Levels + star3Levels;
        }

        /// <summary>
        /// Integer division truncates toward zero, so 137 becomes 130 and -15 becomes -10.
        /// </summary>
        private int RoundToLowerTens(int value)
        {
            var tensValue = value/10;
            return tensValue*10;
        }
    }

    public class JsonMapEntity
    {
        public string name;
        public int[] position;
        public float arrowAngle;

        /// <summary>
        /// position must hold at least two entries, read as x then y.
        /// </summary>
        public RectPoint GetPoint()
        {
            return new RectPoint(position[0], position[1]);
        }
    }

    public class JsonPuzzleCell
    {
        public float arrowAngle;
    }

    public class JsonResponse
    {
        public JsonOffer offer;
    }

    public class JsonOffer
    {
        public int number;
        public DateTime ends;

        /// <summary>
        /// Gives the seconds until ends, truncated, and negative once it has passed. Subtraction
        /// ignores DateTime.Kind, so ends is compared as if it were UTC.
        /// </summary>
        public int EndsIn()
        {
            return (int) (ends - DateTime.UtcNow).TotalSeconds;
        }
    }

    public class JsonSolution
    {
        public bool skip;
        public List<int[]> value = new List<int[]>();

        /// <summary>
        /// Each move needs four entries and is written as "a:b-&gt;c:d;", so {1,2,3,4} gives
        /// "1:2-&gt;3:4;". An empty list gives an empty string.
        /// </summary>
        public override string ToString()
        {
            var sol = string.Empty;
            for (int i = 0; i < value.Count; i++)
            {
                var move = value[i];
                sol += move[0] + ":" + move[1] + "->" + move[2] + ":" + move[3];
                sol += ";";
            }
            return sol;
        }
    }

    public class JsonTreeState
    {
        public Dictionary<string, int> QuestStates = new Dictionary<string, int>();
        public Dictionary<string, JsonFloorState> FloorStates = new Dictionary<string, JsonFloorState>();
        /// <summary>
        /// Starts with one entry whose RoomKey is null.
        /// </summary>
        public List<BlackieInTreeJson> Blackies = new List<BlackieInTreeJson>()
        {
            new BlackieInTreeJson()
        };

        /// <summary>
        /// A floor counts as open once its Fixed set has exactly as many entries as the index's
        /// size for that key.
        /// </summary>
        public List<string> GetOpenFloorKeys()
        {
            var indexData = global::MeldeFen.TK2DEasyBinding.MonoView.AbstractLazySingleton<State.StateHolder>.Instance.Index;
            var rlt = new List<string>();
            foreach (var key in FloorStates.Keys)
            {
                var state = FloorStates[key];
                if (state.Fixed.Count == indexData.floorSizes[key])
                {
                    rlt.Add(key);
                }
            }

            return rlt;
        }

        /// <summary>
        /// Returns the open floors minus those holding a Blackie. List.Remove drops only the first
        /// match and ignores keys that are not in the list.
        /// </summary>
        public List<string> GetEmptyFloorKeys()
        {
            var rlt = GetOpenFloorKeys();
            foreach (var blackieInTree in Blackies)
            {
                rlt.Remove(blackieInTree.RoomKey);
            }
            return rlt;
        }
    }

    public class JsonFloorState
    {
        public HashSet<string> Fixed = new HashSet<string>();
    }

    public class BlackieInTreeJson
    {
        public string RoomKey;
        public int PupilsIndex;
        public int ApparelIndex;
    }

    public class SleepyList
    {
        public List<int[]> list = new List<int[]>();
    }
}
