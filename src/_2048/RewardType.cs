/*
 * Two reward kinds, coins or hints, numbered 0 and 1 by declaration order.
 */
using UnityEngine;
using _2048;

namespace _2048
{
    public enum RewardType
    {
        Coins,
        Hints
    }
}
