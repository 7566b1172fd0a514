/*
 * Defines the six-step Winter quest for the Basement, with FloorIndex set on the QuestDef. Dialog
 * lines use ">>ColdBlackie" prefixes and "*Name" or lone "*" markers. From the second step on,
 * each step lists the whole set of Basement objects in its ObjectsToAttach.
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
    public class Quest6
    {
        /// <summary>
        /// Saved states 0–5 select steps and 6 is past the end. CupOfTea is repeated in steps two
        /// through five so it persists, and step four adds HeaterOff. The last step lists only
        /// HeaterOn, so AttachQuestObjects would fade both CupOfTea and HeaterOff. Neither heater
        /// name is a prefix of the other, so no object is kept by mistake.
        /// </summary>
        public static QuestDef WinterQuest = new()
        {
            Key = "Winter",
            AlterRoomKey = "Basement",
            FloorIndex = "Basement",
            Node = AbstractQuestMechanicNode<WinterQuestMechanicNode>.Instance,
            Defs = new List<QuestStepDef>()
            {
                new()
                {
                    // The first step sets no ObjectsToAttach, unlike the steps after it.
                    Title = "Поговорить с чернушкой",
                    Dialog = new string[]
                    {
                        "Чернушка выглядит не очень, надо узнать в чем дело.",
                        ">>ColdBlackie Тут очень холодно! Боюсь, что могу заболеть. Бррр",
                        "Посмотрим, что можно сделать.",
                    },
                },
                
                new()
                {
                    Title = "Приготовить чай",
                    Dialog = new string[]
                    {
                        "Горячий чай с лимоном, вот что поможет улучшить иммунитет! *CupOfTea",
                        ">>ColdBlackie Ммм... Спасибо! Очень вкусно. *",
                        "Но этого недостаточно. Нужно подумать, как решить проблему холода.",
                    },
                    ObjectsToAttach = new()
                    {
                        {"Basement", new[] {"CupOfTea"}}
                    }
                },
                
                new()
                {
                    Title = "Подумать о других мерах",
                    Dialog = new string[]
                    {
                        "Определенно, нам нужен обогреватель. Так, один масляный обогреватель, оплатить... Угу",
                        "Готово. Доставка должна быть голубиной почтой в течение недели.",
                        "Голубиной, серьезно? Наверное ошиблись на сайте...",
                    },
                    ObjectsToAttach = new()
                    {
                        {"Basement", new[] {"CupOfTea"}}
                    }
                },
                
                new()
                {
                    Title = "Включить обогреватель",
                    Dialog = new string[]
                    {
                        "Отлично, новенький обогреватель! *HeaterOff",
                        "Теперь нужно понять, как его включить. *",
                        "А инструкции с ним нет...",
                    },
                    ObjectsToAttach = new()
                    {
                        {"Basement", new[] {"CupOfTea", "HeaterOff"}}
                    }
                },
                
                new()
                {
                    Title = "Обратиться в службу поддержки",
                    Dialog = new string[]
                    {
                        "Здравствуйте, да, мы получили обогреватель, но там нет инструкции... *Phone",
                        "Ага, хорошо, я записываю. Спасибо!",
                        "Нужно сделать несколько движений руками и все заработает! *"
                    },
                    ObjectsToAttach = new()
                    {
                        {"Basement", new[] {"CupOfTea", "HeaterOff"}}
                    }
                },
                
                new()
                {
                    Title = "Обратиться в службу поддержки",
                    Dialog = new string[]
                    {
                        "Итак, 3 2 1 готово! *HeaterOn",
                        "Обогреватель горячий, как огонь. Теперь никто не замерзнет!",
                    },
                    ObjectsToAttach = new()
                    {
                        {"Basement", new[] {"HeaterOn"}}
                    }
                }
            }
        };
    }
}
