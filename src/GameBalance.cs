/*
 * Turns a level number into balance figures: the phase it falls in, how many cards a chest yields,
 * how many heroes have arrived and what card level a hero would have reached. GetMockHeroByLevel
 * chains these by summing a share of cards per level and converting the sum with GetLevelOfCard.
 * GetHeroesByLevel clones each hero that has arrived and attaches that mock data. Every figure
 * comes from the static tables below, so changing a table shifts every value derived from it.
 */
using System.Collections.Generic;
using System.Linq;
using MeldeFen.Match3.Code.Control;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.M3Line.Code;
using Assets.MeldeFen.Common.Utils;
using MeldeFen.TK2DEasyBinding.MonoView;
using UnityEngine;
using Object = UnityEngine.Object;

public class GameBalance : SimpleSingleton<GameBalance>
{
    private const int BaseChest = 5;
    /// <summary>
    /// Cost of each successive card level, spent in order by GetLevelOfCard, so the 24 entries cap
    /// its result at 24.
    /// </summary>
    public static readonly int[] CardUpgradeCosts =
    {
        1, 2, 4, 10, 20, 50, 75, 100, 150, 200, 300, 400, 600, 800, 900, 1000, 1500, 2000, 2500,
        5000, 7500, 10000, 15000, 20000
    };
    /// <summary>
    /// Number of levels in each phase; GetPhase adds these up to find where a level falls.
    /// </summary>
    public static readonly int[] PhasesLength = {20, 30, 30, 30, 50, 50, 50, 75, 75, 75, 75, 100, 100, 100, 100, 100};
    /// <summary>
    /// Maps the level at which a hero arrives to its name; entries are listed in ascending key
    /// order, which GetNumberOfHeroesOnLevel depends on because it stops at the first key above the
    /// level.
    /// </summary>
    public static Dictionary<int, string> heroesArrival = new Dictionary<int, string>
    {
        {1, "Hero1"},
        {5, "Hero2"},
        {10, "Hero3"},
        {15, "Hero4"},
        {20, "Hero5"},
        {32, "Hero6"},
        {48, "Hero7"},
        {75, "Hero8"},
        {96, "Hero9"},
        {120, "Hero10"},
        {150, "Hero11"},
        {180, "Hero12"},
        {210, "Hero13"},
        {240, "Hero14"},
        {280, "Hero15"}
    };

    /// <summary>
    /// Spends the card count against the costs in order and returns the index of the first cost it
    /// can't fully pay: 3 cards pay 1 and 2 and fall short of 4, giving 2, while 0 cards give 0.
    /// </summary>
    public int GetLevelOfCard(float heroCards)
    {
        for (var level = 0; level < CardUpgradeCosts.Length; level++)
        {
            var costs = CardUpgradeCosts[level];
            heroCards -= costs;

            if (heroCards < 0)
            {
                return level;
            }
        }

        return CardUpgradeCosts.Length;
    }

    public void SetupEnemyForLevel(EnemyController enemy, int level)
    {
        var phase = GetPhase(level);
    }

    /// <summary>
    /// Returns the first phase whose cumulative start is above the level. Levels 0 to 19 are phase
    /// 1, 20 to 49 are phase 2, a negative level gives 0, and from 960 on it is the last phase, 16.
    /// </summary>
    public int GetPhase(int level)
    {
        var count = 0;
        for (var i = 0; i < PhasesLength.Length; i++)
        {
            if (level < count)
            {
                return i;
            }

            count += PhasesLength[i];
        }

        return PhasesLength.Length;
    }

    /// <summary>
    /// Level 25 is phase 2, whose chest is (5+2)*1.5 = 10.5, cut to 10, giving 250 cards.
    /// </summary>
    public int GetTotalCardsNumberOnLevel(int LVL)
    {
        var phase = GetPhase(LVL);
        return GetPerLevelChest(phase) * LVL;
    }

    /// <summary>
    /// Counts entries up to the first arrival key above the level: level 12 passes 1, 5 and 10 and
    /// stops at 15, giving 3.
    /// </summary>
    public int GetNumberOfHeroesOnLevel(int level)
    {
        var index = 0;
        foreach (var keyValuePair in heroesArrival)
        {
            if (level < keyValuePair.Key)
            {
                return index;
            }

            index += 1;
        }

        return index;
    }

    public HeroData GetMockHeroByLevel(string hero, int level)
    {
        // First throws if no entry has this name, so every hero name passed in must appear in
        // heroesArrival.
        var heroData = heroesArrival.First(pair => pair.Value.Equals(hero));
        float totalCards = 0;
        // Adds one share of cards per pass from the hero's arrival level up to level; passes only
        // happen when level is at least 1, so n is never zero. For Hero1 at level 10, each of the
        // 10 passes adds 90/3 = 30, giving 300 cards and card level 8.
        for (int i = 1; i <= level; i++)
        {
            if (i < heroData.Key)
                continue;

            var n = GetNumberOfHeroesOnLevel(level);
            var c = GetTotalCardsNumberOnLevel(level);
            totalCards += (float) c/n;
        }

        var heroLevel = GetLevelOfCard(totalCards);
        MonoBehaviour.print(hero + ": lvl" + level + " cards: " + totalCards + " CARD-LEVEL: " + heroLevel);
        return new HeroData {cardLevel = heroLevel};
    }

    /// <summary>
    /// The cast truncates, so phase 1 gives 9 and phase 2 gives 10.
    /// </summary>
    private int GetPerLevelChest(int phase)
    {
        var baseChest = BaseChest + phase;
        return (int) (baseChest*1.5f);
    }

    public IEnumerable<HeroController> GetHeroesByLevel(int level)
    {
        // Only heroes whose arrival level has been reached are cloned, and the prefab's name is
        // the key GetMockHeroByLevel looks up.
        var heroControllers =
            LineMechanicNode.Instance.Heroes.Where(h => h.ArrivesAtLevel <= level).ToList();
        var heroes = new List<HeroController>();
        Debug.Log("### HEROES ON LEVEL " + level + " ###");
        foreach (var abstractHeroController in heroControllers)
        {
            var heroInst = Object.Instantiate(abstractHeroController);
            heroInst.HeroData = GetMockHeroByLevel(abstractHeroController.name, level);
            heroes.Add(heroInst);
            Debug.Log("    * " + heroInst.name + "(lvl" + heroInst.HeroData.cardLevel + " ATK: " + heroInst.GetAttack() + ") " +
                      heroInst.Bonus.GetType().Name + "-" + LineControl.Instance.GetSpriteNameByColor(heroInst.Bonus.Color) + "-" + heroInst.Bonus.Level);
        }
        return heroes;
    }
}
