/*
 * Defines the nine-step BlackiesCulture quest, where every step uses the Attick room.
 * Quests.GetInstance returns this quest, so Quests.IsQuestDone measures every key against these
 * nine steps. The steps focus one object at a time (Teapot, Flowers, BucketOfWater, Teapot,
 * CupOfTea). Their attach tables give the full set of attic objects wanted after each step.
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
    public class Quest3
    {
        /// <summary>
        /// This field is static and shared, and its AlterRoomKey matches every step's FloorIndex.
        /// Saved states 0–8 select steps, and IsQuestDone treats 9 or more as finished. The attach
        /// lists run Teapot, Teapot, Flowers, Flowers+BucketOfWater, Teapot, Professor, none,
        /// Artefact, ArtefactPinned. Flowers appears in two consecutive lists, so it stays across
        /// that step. Requesting "ArtefactPinned" does not match an "Artefact(Clone)" child by
        /// prefix, so that child fades and ArtefactPinned is created.
        /// </summary>
        public static QuestDef BlackiesCultureQuest = new QuestDef
        {
            Key = "BlackiesCulture",
            AlterRoomKey = "Attick",
            Node = AbstractQuestMechanicNode<BlackiesCultureQuestMechanicNode>.Instance,
            Defs = new List<QuestStepDef>
            {
                new QuestStepDef
                {
                    // Key 1 uses System.Array.Empty<string>() where Quest2 uses new string[]{};
                    // both give an empty array. Steps two, seven, eight and nine leave
                    // ObjectsToFocus unset. Step seven maps Attick to an empty array, which, if
                    // passed to AttachQuestObjects, fades out the Professor.
                    Title = "Убраться на чердаке",
                    Dialog = new[]
                    {
                        "Ну вот, уборка закончена... Только что это? Мы нашли чайник странной формы...",
                        "Интересно, что это за чайник?",
                        "Нужно сходить в лесную библиотеку и узнать о все о нем.",
                    },
                    FloorIndex = "Attick",
                    ObjectsToFocus = new()
                    {
                        {0, new[] {"Teapot"}},
                        {1, System.Array.Empty<string>() },
                    },
                    
                    ObjectsToAttach = new Dictionary<string, string[]>
                    {
                            { "Attick", new[] { "Teapot" } },
                    }
                },
                  
                new QuestStepDef
                {
                    Title = "Сходить в лесную библиотеку",
                    Dialog = new[]
                    {
                        "Оказывается это ритуальный чайник комодских знахарей, в котором обычно заваривают смесь из лесных цветов.",
                        "Сразу захотелось выпить чаю по старинному рецепту.",
                    },
                    FloorIndex = "Attick",
                     ObjectsToAttach = new Dictionary<string, string[]>
                    {
                            { "Attick", new[] { "Teapot" } },
                    }
                },
                
                new QuestStepDef
                {
                    Title = "Собрать цветы",
                    Dialog = new[]
                    {
                        "Отлично!",
                        "Но чего-то еще не хватает..."
                    },
                    FloorIndex = "Attick",
                    ObjectsToFocus = new()
                    {
                        {0, new[] {"Flowers"}},
                        {1, System.Array.Empty<string>() },
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>
                    {
                            { "Attick", new[] { "Flowers" } },
                    }
                },
                          
                 new QuestStepDef
                {
                    Title = "Набрать воды",
                    Dialog = new[]
                    {
                        "Отлично!",
                        "Теперь можно заварить чай.",
                    },
                    FloorIndex = "Attick",
                    ObjectsToFocus = new()
                    {
                        {0, new[] {"BucketOfWater"}},
                        {1, System.Array.Empty<string>() },
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>
                    {
                            { "Attick", new[] { "Flowers", "BucketOfWater" } },
                    }
                },
                          
                  new QuestStepDef
                {
                    Title = "Заварить чай",
                    Dialog = new[]
                    {
                        "Готово!",
                        "Теперь надо дать ему настояться.",
                    },
                    FloorIndex = "Attick",
                    ObjectsToFocus = new()
                    {
                        {0, new[] {"Teapot"}},
                        {1, System.Array.Empty<string>() },
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>
                    {
                            { "Attick", new[] { "Teapot" } },
                    }
                },
                          
                  new QuestStepDef
                {
                    Title = "Выпить чаю",
                    Dialog = new[]
                    {
                        "Тепрь можно поробовать!",
                        "Ммм... Какой необычный вкус!",
                        "О... что это? Словно бы чернушка держит в руках какую-то книгу."
                    },
                    FloorIndex = "Attick",
                    ObjectsToFocus = new()
                    {
                        {0, new[] {"CupOfTea"}},
                        {1, System.Array.Empty<string>() },
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>
                    {
                            { "Attick", new[] { "Professor" } },
                    }
                },
                          
                  new QuestStepDef
                {
                    Title = "Узнать о книге",
                    Dialog = new[]
                    {
                        "Оказывается это книга про уникальную культуру чернушек, которая почти исчезла, когда чернушки начали перенимать культуру людей.",
                        "А давайте сделаем старинное чернушечье украшение из этой книги. Так мы немного поможем сохранению культуры чернушек.",
                    },
                    FloorIndex = "Attick",
                    ObjectsToAttach = new Dictionary<string, string[]>
                    {
                            { "Attick", System.Array.Empty<string>() },
                    }
                },
                          
                    new QuestStepDef
                {
                    Title = "Сделать украшение",
                    Dialog = new[]
                    {
                        "Отлично!",
                    },
                    FloorIndex = "Attick",
                    ObjectsToAttach = new Dictionary<string, string[]>
                    {
                            { "Attick", new[] { "Artefact" } },
                    }
                },
                          
                      new QuestStepDef
                {
                    Title = "Прикрепить украшение",
                    Dialog = new[]
                    {
                        "Вот тут для него будет самое место.",
                    },
                    FloorIndex = "Attick",
                    ObjectsToAttach = new Dictionary<string, string[]>
                    {
                            { "Attick", new[] { "ArtefactPinned" } },
                    }
                },
                
            }
        };
    }
}
