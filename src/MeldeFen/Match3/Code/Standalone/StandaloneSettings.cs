/*
 * Plain settings holder: puzzle name, persistent data path and display toggles.
 */
namespace MeldeFen.Match3.Code.Standalone {
    public class StandaloneSettings {
        public string PuzzleName;

        public string PuzzlesPersistentDataPath;
        public bool LoadColors, ShowLocks, HideEditorHelpers;
    }
}
