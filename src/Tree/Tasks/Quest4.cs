/*
 * Defines the five-step SunSymbol quest for BoilerRoom, with FloorIndex set once on the QuestDef
 * rather than on each step. Steps carry a title and dialog, and only two add attach tables. Dialog
 * lines embed markers in place of ObjectsToFocus: a trailing "*Name" or a lone "*", and a leading
 * ">>Ghost".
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
    public class Quest4
    {
        /// <summary>
        /// Saved states 0–4 select steps and 5 is past the end. Only the Ghost step and the final
        /// SunSymbol step attach objects. If the final list goes to AttachQuestObjects, the Ghost
        /// fades out because it is not requested.
        /// </summary>
        public static QuestDef SunSymbolQuest = new()
        {
            Key = "SunSymbol",
            AlterRoomKey = "BoilerRoom",
            FloorIndex = "BoilerRoom",
            Node = AbstractQuestMechanicNode<SunSymbolQuestMechanicNode>.Instance,
            Defs = new List<QuestStepDef>()
            {
                new()
                {
                    // A step without ObjectsToAttach or ObjectsToFocus leaves them unset.
                    Title = "Прибраться в бойлерной",
                    Dialog = new string[]
                    {
                        "Ну вот, уборка закончена... Только что это? Какая-то записка... *Note",
                        "Звучит жутковато. Надо дождаться ночи и выяснить в чем дело. *",
                    },
                },
                
                new()
                {
                    Title = "Дождаться ночи",
                    Dialog = new string[]
                    {
                        "Мрачновато тут... *Ghost",
                        ">>Ghost Ууууу!!! Я сплю здесь уже тысячу лет, а вы потревожили мой сон. *",
                        ">>Ghost Tеперь я буду мешать спать вам и вы не сможете выспаться! Ха-ха-ха!",
                        "Хмм... Надо что-то с этим делать."
                    },
                    ObjectsToAttach = new()
                    {
                        {"BoilerRoom", new[] {"Ghost"}}
                    }
                },
                
                new()
                {
                    Title = "Написать письмо шаману",
                    Dialog = new string[]
                    {
                        "Нужно написать письмо лесному шаману. *Letter",
                        "Он наверняка знает, что нужно делать в таких ситуациях. *",
                    },
                },
                
                new()
                {
                    Title = "Получить ответ",
                    Dialog = new string[]
                    {
                        "Отлчино! Пришел ответ от шамана.",
                        "Похоже, нам нужно кое-что добавить в эту комнату. *LetterAnswer",
                    },
                },
                
                new()
                {
                    Title = "Повесить символ солнца",
                    Dialog = new string[]
                    {
                        "Вот тут для него будет самое место. *SunSymbol",
                        ">>Ghost Ваш дом освещает солнце. Значит я не смогу здесь больше оставаться... *",
                        "Кажется, он ушел. Задача выполнена!",
                    },
                    ObjectsToAttach = new()
                    {
                        {"BoilerRoom", new[] {"SunSymbol"}}
                    }
                }
            }
        };  
    }
}
