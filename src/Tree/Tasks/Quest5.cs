/*
 * Defines the four-step Vermins quest for the Bedroom, with FloorIndex set on the QuestDef. No
 * step sets ObjectsToAttach. Dialog lines carry ">>Woodpecker" prefixes and "*SprayCan" and "*"
 * markers in place of ObjectsToFocus tables.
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
    public class Quest5
    {
        /// <summary>
        /// Saved states 0–3 select steps and 4 is past the end. Key "Vermins" is the entry read
        /// from QuestStates.
        /// </summary>
        public static QuestDef VerminsQuest = new()
        {
            Key = "Vermins",
            AlterRoomKey = "Bedroom",
            FloorIndex = "Bedroom",
            Node = AbstractQuestMechanicNode<VerminsQuestMechanicNode>.Instance,
            Defs = new List<QuestStepDef>()
            {
                new()
                {
                    // Steps hold only a title and dialog lines.
                    Title = "Поговорить с чернушкой",
                    Dialog = new string[]
                    {
                        "Чернушка выглядит очень усталой и невыспавшейся. Говорит, что ночью слышит какой-то стук.",
                        "Что же это может быть?",
                    },
                },
                
                new()
                {
                    Title = "Дождаться ночи",
                    Dialog = new string[]
                    {
                        ">>Woodpecker Тук-тук-тук-тук...",
                        "Извините, вообще-то сейчас ночь! Почему вы стучите?",
                        ">>Woodpecker У вас завелись жучки в коре. Нехорошо. Нужно их убрать. Тук-тук.",
                        "Хм... Похоже, у нас проблема."
                    },
                },
                
                new()
                {
                    Title = "Заказать средство от насекомых",
                    Dialog = new string[]
                    {
                        "Нам нужно средство от вредителей, одна упаковка... Заказать.",
                        "Готово. Доставка должна быть голубиной почтой в течение недели.",
                        "Интересно, какого же размера у них голуби...",
                    },
                },
                
                new()
                {
                    Title = "Обработать кору дерева",
                    Dialog = new string[]
                    {
                        "Отлично, у нас есть все, что нужно. *SprayCan",
                        "Обработаем здесь и тут. *",
                        ">>Woodpecker Хорошая работа! Но если будут проблемы, я снова прилечу к вам.",
                        "Отлично, наконец-то можно будет спать спокойно.",
                    },
                },
            }
        };
    }
}
