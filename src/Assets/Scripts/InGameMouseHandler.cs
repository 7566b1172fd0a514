namespace Assets.Scripts
{
    public static class InGameMouseHandler
    {
        /// <summary>
        /// False while the game blocks the player's actions.
        /// </summary>
        public static bool canDoActions = true;
    }
}
