/*
 * Serves display text from a fixed in-memory table of Russian strings, such as tutorial hints and
 * a reshuffle message, keyed by short identifiers and looked up through the ILocalizationProvider
 * contract.
 */
using System.Collections.Generic;

namespace MeldeFen.Match3.Code.Localization {
    public class MockLocalizationProvider : ILocalizationProvider {
        /// <summary>
        /// Filled once per instance by a collection initializer, where each entry is an Add call,
        /// so a repeated key would throw when the provider is constructed. An escaped \n in a value
        /// becomes a real line break.
        /// </summary>
        Dictionary<string, string> strings = new Dictionary<string, string>(){
            { "no_moves_reshuffle", "Нет хода.\nПеремешиваем!" },

            { "learn_guns", "Пушки стреляют, если сократить объекты рядом с ними" },
            { "learn_silver_tiles", "Светлые клетки содержат два золота" },
            { "learn_snow_1", "Чтобы убрать снег, сокращай объекты рядом с ним" },
            { "learn_snow_2", "Помоги чернушкам выбраться из снежного завала!" },
            { "learn_chains", "Сокращайте объекты, чтобы разрушить цепочки" },
            { "learn_match3_1", "Соедини три объекта одного цвета, чтобы сократить их" },
            { "learn_match3_2", "Продолжай сокращать, чтобы собрать все золото!" },
            { "learn_bombs_1", "Если соединить 4 и больше объектов, то появится взрывной бонус" },
            { "learn_bombs_2", "Бонус можно взорвать двойным касанием, либо столкнуть в сторону" },
            { "learn_crystal", "Радужный бонус позволяет убрать все объекты одного цвета" },
            { "learn_huge_bomb_1", "Если соединить 7 и больше объектов, то появится ядерный бонус!" },
            { "learn_huge_bomb_2", "Как и другие, его можно взорвать двойным касанием, либо столкнуть в сторону" },
            { "learn_eggs_1", "Я отвлекся всего на минуту, но мои яица куда-то пропали..." },
            { "learn_eggs_2", "Эй, так вот же они! Помоги мне вернуть их!" }
        };
        /// <summary>
        /// Returns null for an unknown key instead of throwing, because TryGetValue leaves the out
        /// value at its default when lookup fails. A null key still throws ArgumentNullException.
        /// </summary>
        public string Get(string key) {
            string value;
            strings.TryGetValue(key, out value);
            return value;
        }
    }
}
