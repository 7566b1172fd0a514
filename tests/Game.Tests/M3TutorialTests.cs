/*
 * Drives the match-3 tutorial lessons through the scene's text commands. The returned text and the
 * step counter show which swaps a lesson accepts and when it lets go of the board.
 */
using System;
using System.IO;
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
            // This swap is not the pair named on the Allowed line, so it is refused and the step
            // count stays at zero.
            scene.Run(new[] {"swap", "6", "5", "7", "5"});
            Assert.Equal(0, scene.Core.steps);
            // The guided pair is played and counts one step. It moves the lesson to its second
            // part, which lists no allowed swaps.
            text = scene.Run(new[] {"swap", "4", "3", "3", "3"});
            Assert.Equal(1, scene.Core.steps);
            Assert.Contains("Lesson: Learn/learn_match3_2", text);
            Assert.DoesNotContain("Allowed:", text);
        }

        /// <summary>
        /// After the guided swap the board is free: a swap elsewhere is played and the bomb fires.
        /// </summary>
        [Fact]
        public void TheBombsLessonFreesTheBoardAfterItsGuidedSwap()
        {
            // Error output is captured so that an exception that is only logged still fails the
            // test. The finally puts the writer back even when an assert fails first.
            var errors = new StringWriter();
            var console = Console.Error;
            Console.SetError(errors);
            try
            {
                var scene = M3Scene.Start(M3LoadTests.Data("lessons_01", true, "data/lessons"));
                scene.Run(new[] {"lesson", "LearnHowToUseBombs"});
                Assert.Contains("Lesson: Learn/learn_bombs_2", scene.Run(new[] {"swap", "4", "3", "3", "3"}));
                // Once the guided swap is done, a swap outside the old allowed pair is played too,
                // making two steps.
                scene.Run(new[] {"swap", "7", "2", "7", "1"});
                Assert.Equal(2, scene.Core.steps);
                scene.Run(new[] {"double", "3", "1"});
                Assert.Equal(3, scene.Core.steps);
            }
            finally
            {
                Console.SetError(console);
            }
            Assert.DoesNotContain("NullReferenceException", errors.ToString());
        }
    }
}
