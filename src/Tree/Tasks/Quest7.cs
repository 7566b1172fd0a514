/*
 * Defines the runner quest as one static QuestDef, set in the Gym room and run by
 * RunnerQuestMechanicNode. Each of its five steps has a title and dialog. From the second step on,
 * each step attaches Sneakers to Gym, and the last step adds Medal. The *Note marker in the second
 * step has no attached object but matches a PrefabTexts key that holds the note's text. Sneakers
 * and Medal each key an achievement.
 */
using System.Collections.Generic;
using Constants;
using Tasks.Quests;
using Tree.Code.Tasks;
using Tree.Nodes.Quests;
using Tree.Tasks;

namespace Tree.Tasks
{
    /// <summary>
    /// The room name Gym is written as a literal in AlterRoomKey, FloorIndex and each
    /// ObjectsToAttach key, so renaming the room means changing all of them together. TreeIndex,
    /// MaxStepPrice and QuestCompleteTerm are not set here and keep whatever QuestDef gives them by
    /// default.
    /// </summary>
    public class Quest7
    {
        //Runner Quest
        public static QuestDef RunnerQuest = new QuestDef()
        {
            Key = "Runner",
            NodeType = typeof(RunnerQuestMechanicNode),
            AlterRoomKey = "Gym",
            FloorIndex = "Gym",
            Defs = new List<QuestStepDef>
            {
                new QuestStepDef()
                {
                    // The first step attaches nothing. Later dialog markers follow the *Name form:
                    // *Sneakers and *Medal name objects attached in the same step, while *Note
                    // names a PrefabTexts entry.
                    Title = "Проверить почту",
                    Dialog = new []
                    {
                        "Тут пишут, что скоро пройдет большой лесной марафон.",
                        "Мы точно должны в нем поучаствовать!",
                        "Для начала нужно заказать кроссовки.",
                    }
                },
                new QuestStepDef()
                {
                    Title = "Получить посылку",
                    Dialog = new []
                    {
                        "В почтовом ящике посылка.",
                        "А в ней пара кроссовок... *Sneakers",
                        "...И записка *Note",
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>() {{"Gym", new[]{"Sneakers"}}}
                },
                new QuestStepDef()
                {
                    Title = "Пойти на пробежку",
                    Dialog = new []
                    {
                        "Отлично! В этих кроссовках действительно очень удобно бежать.",
                        "Ноги почти не устают, а от скорости захватывает дух.",
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>() {{"Gym", new[]{"Sneakers"}}}
                },
                new QuestStepDef()
                {
                    Title = "Подготовиться к марафону",
                    Dialog = new []
                    {
                        "Сегодня я пробежал километр всего за 5 минут!",
                        "А марафон уже послезавтра. Один день нужно отдохнуть.",
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>() {{"Gym", new[]{"Sneakers"}}}
                },
                new QuestStepDef()
                {
                    Title = "Пробежать марафон",
                    Dialog = new []
                    {
                        "Как только я вышел на трассу, все с восхищением смотрели на мои кроссовки.",
                        "Как только я начал бежать, я сразу же оторвался и ушел далеко вперед.",
                        "Но я бежал так быстро, что... сбился с пути... и заблудился.",
                        "Но мне все равно дали приз! За самый быстрый старт! :) *Medal",
                        
                    },
                    ObjectsToAttach = new Dictionary<string, string[]>() {{"Gym", new[]{"Sneakers", "Medal"}}}
                },
            },
            PrefabTexts = new Dictionary<string, string>()
            {
                {"Note", "Эти кроссовки могут сделать вас самыми быстрыми в лесу. Попробуйте и не пожалеете!"}
            },
            GetBigPrize = true,
            Achievements = new Dictionary<string, string>()
            {
                {"Sneakers", "<ACHIEVEMENT_ID_RUNNER>"},
                {"Medal", "<ACHIEVEMENT_ID_RUNNER_MEDAL>"},
            }
        };
    }
}
