namespace Assets.MeldeFen.Common.Utils
{
    /// <summary>
    /// The match-3 player's name for the file utilities; the methods are FileUtils_Blackies'.
    /// </summary>
    public class FileUtils_M3Core : FileUtils_Blackies
    {
    }
}
