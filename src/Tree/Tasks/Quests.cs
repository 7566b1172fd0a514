/*
 * Static access to the active quest and a completion check over saved quest state.
 */
namespace Tree.Tasks
{
    public class Quests
    {
        public Quests()
        {
        }

        public static QuestDef GetInstance()
        {
            return Quest3.BlackiesCultureQuest;
        }

        public static bool IsQuestDone(string key)
        {
            State.StateHolder.Instance.Save.TreeState.QuestStates.TryGetValue(key, out var state);

            // Compares against GetInstance's step count whatever key is passed; a missing key
            // reads as 0.
            return state >= GetInstance().Defs.Count;
        }

        public static readonly string[] KnownQuests = {};
    }
}
