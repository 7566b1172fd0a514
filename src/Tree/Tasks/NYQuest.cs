/*
 * Defines a New Year quest as one static QuestDef, set in the room named by roomKey and run by
 * NewYearQuestMechanicNode. Each of its ten steps has a title and dialog lines, and from the
 * second step on, a map from room key to the object names attached at that step. Those objects
 * build up the tree in stages, Tree1 through Tree4, alongside Box, Berries, Snowflakes, Garland
 * and Gifts. Tree4 also keys an achievement. QuestCompleteTerm is set to Tree/happy_new_year and
 * GetBigPrize to true.
 */
using System.Collections.Generic;
using System.Security.Policy;
using Constants;
using Tasks.Quests;
using Tree.Code.Tasks;
using Tree.Nodes.Quests;
using Tree.Tasks;
using Tree.View;
using TreeHouse.Data;
using TreeHouse.Data.Model;
using TreeHouse.Screen.Start;

namespace Tree.Tasks
{
    /// <summary>
    /// Holds no instance state; the quest lives only in the static NewYearQuest field, which is
    /// built once when the class is first used.
    /// </summary>
    public class NYQuest
    {
        /// <summary>
        /// A single room key is reused for AlterRoomKey, FloorIndex and every ObjectsToAttach
        /// entry, so these values cannot drift apart and the room can be changed in one place.
        /// </summary>
        private const string roomKey = "GuestRoom";
            /// <summary>
            /// TreeIndex 0 and MaxStepPrice 4 are set explicitly here. Each ObjectsToAttach list
            /// repeats whatever stays from earlier steps. Tree2 and Box drop out when Tree3
            /// arrives, Tree3 is repeated while Berries, Snowflakes and Garland accumulate, and
            /// Tree4 then replaces them all, with Gifts added last.
            /// </summary>
            public static QuestDef NewYearQuest = new QuestDef()
        {
            Key = "NewYear",
            NodeType = typeof(NewYearQuestMechanicNode),
            AlterRoomKey = roomKey,
            FloorIndex = roomKey,
            TreeIndex = 0,
            MaxStepPrice = 4,
            Defs = new List<QuestStepDef>
            {
                new QuestStepDef()
                {
                    // Dialog lines mix plain text with two markers. Some start with the tag
                    // >>NYBlackie^, and some end in *Name, where Name matches an object in the
                    // same step's ObjectsToAttach, as *Tree1 does with Tree1. Other lines end in a
                    // bare *. The first step has neither attached objects nor * markers, and the
                    // fifth and ninth steps share the same title.
                    Title = "Новый год",
                    Dialog = new[]
                    {
                        "Друзья, совсем скоро новый год! Нам нужно поставить елку и украсить комнату.",
                        ">>NYBlackie^ Конечно, какой же новый год без новогоднего дерева!",
                    },
                },
                new QuestStepDef()
                {
                    Title = "Принести елку",
                    Dialog = new []
                    {
                        "Фуух, еле справились, какая большая елка! *Tree1",
                        ">>NYBlackie^ А как же мы ее установим? *",
                        "Для этого мы сейчас сделаем подставку.",
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>()
                    {
                        {roomKey, new[]{"Tree1"}}
                    }
                },
                new QuestStepDef()
                {
                    Title = "Сделать подставку",
                    Dialog = new []
                    {
                        "Хорошо стоит, устойчиво. *Tree2",
                        ">>NYBlackie^ Кажется, на чердаке были елочные игрушки. Нужно проверить. *",
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>()
                    {
                        {roomKey, new[]{"Tree2"}}
                    }
                },
                new QuestStepDef()
                {
                    Title = "Принести игрушки с чердака",
                    Dialog = new []
                    {
                        "Игрушки принесли и сразу настроение праздничное, давайте украшать быстрей! *Box",
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>()
                    {
                        {roomKey, new[]{"Tree2", "Box"}}
                    }
                },
                new QuestStepDef()
                {
                    Title = "Украсить елку",
                    Dialog = new []
                    {
                        "Игрушек не хватило! Те что снизу коробки лежали - разбитые оказались.",
                        ">>NYBlackie^ Да не расстраивайся, сейчас что-нибудь придумаем.",
                        "А давайте ягодами украсим? Мне кажется черника с малиной очень красиво на елке будут смотреться.",
                        ">>NYBlackie^ А я снежинок из бумаги вырежу!",
                        "А у меня еще гирлянда есть в чемодане.",
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>()
                    {
                        {roomKey, new[]{"Tree3"}}
                    }
                },
                new QuestStepDef()
                {
                    Title = "Принести ягоды из подвала",
                    Dialog = new []
                    {
                        "Отлично! *Berries",
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>()
                    {
                        {roomKey, new[]{"Tree3", "Berries"}}
                    }
                },
                new QuestStepDef()
                {
                    Title = "Нарезать снежинок",
                    Dialog = new []
                    {
                        "Отлично!! *Snowflakes",
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>()
                    {
                        {roomKey, new[]{"Tree3", "Berries", "Snowflakes"}}
                    }
                },
                new QuestStepDef()
                {
                    Title = "Достать гирлянду",
                    Dialog = new []
                    {
                        "Отлично!!! *Garland",
                        ">>NYBlackie^ Ну а теперь осталось только украсить *",
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>()
                    {
                        {roomKey, new[]{"Tree3", "Berries", "Snowflakes", "Garland"}}
                    }
                },
                new QuestStepDef()
                {
                    Title = "Украсить елку",
                    Dialog = new []
                    {
                        "Готово! *Tree4",
                        ">>NYBlackie^ А теперь самое время подготовить подарки друг другу! *",
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>()
                    {
                        {roomKey, new[]{"Tree4"}}
                    }
                },
                new QuestStepDef()
                {
                    Title = "Отметить Новый год!",
                    Dialog = new []
                    {
                        "Подарки уже под елкой и часы бьют полночь. *Gifts",
                        ">>NYBlackie^ C Новым Годом всех! Счастья вам и успехов в нашей игре! *",
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>()
                    {
                        {roomKey, new[]{"Tree4", "Gifts"}}
                    }
                },
            },
            QuestCompleteTerm = "Tree/happy_new_year",
            GetBigPrize = true,
            Achievements = new Dictionary<string, string>()
            {
                {"Tree4", "<ACHIEVEMENT_ID_HAPPY_NY>"}
            }
        };
    }
}
