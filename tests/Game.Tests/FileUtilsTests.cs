/*
 * Round-trips StandaloneSettings through FileUtils_Blackies under NewFileUtils.persistentDataPath,
 * and checks that a missing or malformed file reads back as null rather than throwing.
 */
using System.IO;
using Assets.MeldeFen.Common.Utils;
using MeldeFen.Match3.Code.Standalone;
using Xunit;

namespace Game.Tests
{
    public class FileUtilsTests
    {
        [Fact]
        public void StandaloneSettingsWrittenUnderThePersistentPathAreReadBack()
        {
            var settings = new StandaloneSettings
            {
                PuzzleName = "sample-targets", PuzzlesPersistentDataPath = "puzzles", LoadColors = true, HideEditorHelpers = true
            };
            FileUtils_Blackies.SafeWriteToFile(settings, "standalone-settings.json");

            Assert.True(File.Exists(Path.Combine(NewFileUtils.persistentDataPath, "standalone-settings.json")));
            var read = FileUtils_Blackies.LoadAndDeserialize<StandaloneSettings>("standalone-settings.json");
            Assert.Equal("sample-targets", read.PuzzleName);
            Assert.Equal("puzzles", read.PuzzlesPersistentDataPath);
            Assert.True(read.LoadColors);
            // ShowLocks was never set, so it reads back false.
            Assert.False(read.ShowLocks);
            Assert.True(read.HideEditorHelpers);
        }

        [Fact]
        public void AMissingOrBrokenFileGivesNull()
        {
            // Removed first, so an earlier run cannot leave the file in place.
            FileUtils_Blackies.RmFile(Path.Combine(NewFileUtils.persistentDataPath, "absent.json"));
            Assert.Null(FileUtils_Blackies.LoadAndDeserialize<StandaloneSettings>("absent.json"));

            // The JSON stops after the first key, so reading it fails and gives null.
            FileUtils_Blackies.SafeWrite<StandaloneSettings>(Path.Combine(NewFileUtils.persistentDataPath, "broken.json"), "{\"PuzzleName\": ");
            Assert.Null(FileUtils_Blackies.LoadAndDeserialize<StandaloneSettings>("broken.json"));
        }
    }
}
