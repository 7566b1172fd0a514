namespace MeldeFen.Match3
{
    public static class FxUtils
    {
        public static void SetAlpha(this tk2dBaseSprite sprite, float alpha)
        {
            var color = sprite.color;
            color.a = alpha;
            sprite.color = color;
        }
    }
}
