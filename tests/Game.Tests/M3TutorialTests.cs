using Host;
using Xunit;

namespace Game.Tests
{
    public class M3TutorialTests
    {
        [Fact]
        public void TheMatchLessonLetsOnlyItsGuidedSwapThroughAndThenFreesTheBoard()
        {
            var scene = M3Scene.Start(M3LoadTests.Data("lessons_01", true, "data/lessons"));
            var text = scene.Run(new[] {"lesson", "LearnHowToMatch3"});
            Assert.Contains("Lesson: Learn/learn_match3_1", text);
            Assert.Contains("Allowed: 4 3, 3 3", text);
            scene.Run(new[] {"swap", "6", "5", "7", "5"});
            Assert.Equal(0, scene.Core.steps);
            text = scene.Run(new[] {"swap", "4", "3", "3", "3"});
            Assert.Equal(1, scene.Core.steps);
            Assert.Contains("Lesson: Learn/learn_match3_2", text);
            Assert.DoesNotContain("Allowed:", text);
        }
    }
}
