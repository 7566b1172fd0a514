/*
 * Project definition asset made from the Create menu under Projects, holding staffing and skill
 * requirements, a duration in hours, and coin, hint and experience rewards.
 */
using UnityEngine;

namespace Tree.Projects
{
    [CreateAssetMenu(fileName = "New Project", menuName = "Projects")]
    public class ProjectObject : ScriptableObject
    {
        public string name;
        public int blackiesRequired;
        public int artRequired;
        public int techRequired;
        public int durationHours;
        
        public int rewardCoins;
        public int rewardHints;
        public int rewardExp;
        
    }
}
