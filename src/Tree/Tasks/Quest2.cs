/*
 * Defines the seven-step WarmReminder quest as one static QuestDef. QuestDef.CurrentStep and
 * PrevStep read its steps by index, using the saved step counter for this Key. Each step pairs a
 * title and dialog lines with the room named by FloorIndex, an optional ObjectsToFocus table and
 * an optional ObjectsToAttach table that maps room keys to object names. The steps move between
 * GuestRoom and Entrance, so the attach tables list both rooms whenever objects in each must
 * change.
 */
using System.Collections.Generic;
using Gamelogic.Extensions;
using Tree.Code.Tasks;
using Tree.Nodes;
using Tree.Nodes.Quests;

namespace Tree.Tasks
{
    /// <summary>
    /// Holder for the static quest definition; it has no instance state.
    /// </summary>
    public class Quest2
    {
        /// <summary>
        /// This field is static and built the first time Quest2 is touched, so every reader shares
        /// this one QuestDef and its lists. The saved state for "WarmReminder" indexes Defs
        /// directly. State 0 is the first step and state 7 (Defs.Count) is past the end, where
        /// CurrentStep's list indexer throws instead of returning a step. Inserting or reordering
        /// steps changes which step an existing saved state points at.
        /// </summary>
        public static QuestDef WarmReminderQuest = new QuestDef
        {
            Key = "WarmReminder",
            Node = AbstractQuestMechanicNode<WarmReminderQuestMechanicNode>.Instance,
            AlterRoomKey = "GuestRoom",
            Defs = new List<QuestStepDef>
            {
                new QuestStepDef
                {
                    // ObjectsToFocus pairs key 0 with the named object and key 1 with an empty
                    // array. Plank stays in Entrance's attach list until the Crowbar step drops
                    // it. When these lists reach AttachQuestObjects, an empty Entrance array fades
                    // out everything under that room's root. Matching is by prefix, so requesting
                    // "MedalOnPicture" fades an existing "Medal" clone, because "Medal(Clone)"
                    // does not start with "MedalOnPicture", and then creates the new object.
                    Title = "Прибраться в гостиной",
                    Dialog = new[]
                    {
                        "Ну вот, уборка закончена... Только что это? Из под картины выпала какая-то записка...",
                        "Интересно, что все это значит?",
                    },
                    FloorIndex = "GuestRoom",
                    ObjectsToFocus = new()
                    {
                        {0, new[] {"Note"}},
                        {1, new string[]{} },
                    },
                    
                    ObjectsToAttach = new Dictionary<string, string[]>
                    {
                        { "Entrance", new[] { "Plank" } }
                    }
                },
                  
                new QuestStepDef
                {
                    Title = "Посмотреть за доской",
                    Dialog = new[]
                    {
                        "Эта доска прибита очень крепко.",
                        "Нужно поискать, чем ее можно будет оторвать.",
                    },
                    FloorIndex = "Entrance",
                },
                
                new QuestStepDef
                {
                    Title = "Поискать лом в кладовке",
                    Dialog = new[]
                    {
                        "Отлчино, это штуковина подойдет.",
                        "Теперь нужно узнать, что там под доской.",
                    },
                    FloorIndex = "Entrance",
                    ObjectsToFocus = new()
                    {
                        {0, new[] {"Crowbar"}},
                        {1, new string[]{} },
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>
                    {
                        { "Entrance", new[] { "Crowbar", "Plank" } }
                    }
                },
                          
                new QuestStepDef
                {
                    Title = "Оторвать доску",
                    Dialog = new[]
                    {
                        "Под доской была карта c надписью.",
                        "Интересно, что там.",
                    },
                    FloorIndex = "Entrance",
                    ObjectsToFocus = new()
                    {
                        {0, new[] {"Map"}},
                        {1, new string[]{} },
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>
                    {
                        { "Entrance", new[] { "Crowbar" } }
                    }
                },
                                    
                new QuestStepDef
                {
                    Title = "Следовать указаниям карты",
                    Dialog = new[]
                    {
                        "Под дубом мы нашли старый сундук, вот он.",
                        "На нем огромный замок, кажется лом снова пригодится.",
                    },
                    FloorIndex = "GuestRoom",
                    ObjectsToFocus = new()
                    {
                        {0, new[] {"Chest"}},
                        {1, new string[]{} },
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>
                    {
                        { "GuestRoom", new[] { "Chest" } },
                        { "Entrance", new[] { "Crowbar" } }
                    }
                },
                
                 new QuestStepDef
                {
                    Title = "Открыть сундук ломом",
                    Dialog = new[]
                    {
                        "Сундук открыт! Внутри обнаружился золотой орден и записка с таким текстом:",
                        "\"Я всегда любил тебя моя дорогая. Если ты найдешь этот орден - то пускай он является для тебя теплым напоминанием обо мне.\"",
                        "Интересно. Видимо, это послание от прошлого хозяина этого дома."
                    },
                    FloorIndex = "GuestRoom",
                    ObjectsToFocus = new()
                    {
                        {0, new[] {"Medal"}},
                        {1, new string[]{} },
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>
                    {
                        { "GuestRoom", new[] { "Medal" } },
                        { "Entrance", System.Array.Empty<string>() }
                    }
                },
                
                 new QuestStepDef
                {
                    Title = "Прикрепить орден в гостиной",
                    Dialog = new[]
                    {
                        "На картине ордену будет самое место.",
                    },
                    FloorIndex = "GuestRoom",
                    ObjectsToAttach = new Dictionary<string, string[]>
                    {
                        { "GuestRoom", new[] { "MedalOnPicture" } },
                        { "Entrance", System.Array.Empty<string>() }
                    }
                },
            }
        };
    }
}
