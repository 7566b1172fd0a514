using MeldeFen.Match3.Code.Tutorial;
using Xunit;
using static Game.Tests.M3PlayTests;

namespace Game.Tests
{
    public class M3TutorialTests
    {
        [Fact]
        public void TheMatchLessonLetsOnlyItsGuidedSwapThroughAndThenFreesTheBoard()
        {
            var scene = Play(5, 10, "BGPBG", "GPBBR", "PBGRP", "BGPRG", "PPBPG");
            var controller = new TutorialController();
            new LearnHowToMatch3(controller).StartStep1();
            Swap(scene, 2, 0, 2, 1);
            Assert.Equal(0, scene.Core.steps);
            Swap(scene, 4, 3, 3, 3);
            Assert.Equal(1, scene.Core.steps);
            Assert.True(scene.Core.allowChecks);
            Assert.Equal("Learn/learn_match3_2", controller.Instructor.TextMesh.text);
        }
    }
}
