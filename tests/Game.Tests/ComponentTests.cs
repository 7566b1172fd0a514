/*
 * Drives single components on a reset engine: time moves through Engine.RunFrames and RunSeconds,
 * and pointer input through Engine.MousePosition with SimulateDown and SimulateRelease. Each test
 * then reads back the state the component left.
 */
using System.Collections.Generic;
using _2048;
using Gamelogic.Grids;
using MeldeFen.Match3.Code.Dividers;
using TMPro;
using Tree;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ComponentTests
    {
        public ComponentTests()
        {
            Engine.Reset();
        }

        [Fact]
        public void TeleTypeRevealsTheTextACharacterAtATimeAndRestartsOnANewText()
        {
            var go = new GameObject("dialog");
            var text = go.AddComponent<TextMeshPro>();
            var teleType = go.AddComponent<MyTeleType>();
            text.text = "Hello";

            Engine.RunFrames(2);
            Assert.False(teleType.TeletypeDone);
            // Two frames into "Hello", only part of the five characters may show.
            Assert.InRange(text.maxVisibleCharacters, 0, 4);

            Engine.RunSeconds(0.5f);
            Assert.True(teleType.TeletypeDone);
            Assert.Equal(5, text.maxVisibleCharacters);

            text.text = "<b>Hi</b> there";
            Engine.RunFrames(1);
            Assert.False(teleType.TeletypeDone);
            Engine.RunSeconds(0.5f);
            Assert.True(teleType.TeletypeDone);
            // Rich text tags are not counted: "<b>Hi</b> there" reveals the 8 characters of "Hi
            // there".
            Assert.Equal(8, text.maxVisibleCharacters);

            // A new text while a reveal runs stops it: it neither sets the flag nor the count.
            text.text = "Hello";
            Engine.RunSeconds(0.08f);
            // The new text cuts in before "Hello" finishes, and the longer line is still running
            // 0.1 s later; "Hi" then ends with exactly 2 characters shown.
            text.text = "A much longer line of dialog";
            Engine.RunSeconds(0.1f);
            Assert.False(teleType.TeletypeDone);
            text.text = "Hi";
            Engine.RunSeconds(0.3f);
            Assert.True(teleType.TeletypeDone);
            Assert.Equal(2, text.maxVisibleCharacters);
        }

        [Fact]
        public void SwipeFiresOnlyAlongTheDominantAxisPastFiftyPixels()
        {
            var go = new GameObject("board");
            var item = go.AddComponent<tk2dUIItem>();
            // The object stays inactive while SwipeHandler is added and wired, so the handler is
            // enabled only at SetActive(true), once uiItem and both events are set.
            go.SetActive(false);
            var swipe = go.AddComponent<SwipeHandler>();
            swipe.uiItem = item;
            swipe.onSwipeX = new VectorEvent();
            swipe.onSwipeY = new VectorEvent();
            var swipes = new List<string>();
            swipe.onSwipeX.AddListener(v => swipes.Add("x" + v.x));
            swipe.onSwipeY.AddListener(v => swipes.Add("y" + v.y));
            go.SetActive(true);

            // Offsets from (100, 100): (60, 40) fires x60, (40, -70) fires y-70, (40, 40) has no
            // axis past 50, and (50, 0) is exactly 50, so it fires nothing.
            Drag(item, new Vector3(100, 100), new Vector3(160, 140));
            Drag(item, new Vector3(100, 100), new Vector3(140, 30));
            Drag(item, new Vector3(100, 100), new Vector3(140, 140));
            Drag(item, new Vector3(100, 100), new Vector3(150, 100));

            Assert.Equal(new[] { "x60", "y-70" }, swipes);
        }

        /// <summary>
        /// The mouse moves between press and release so that one drag has distinct start and end
        /// positions.
        /// </summary>
        private static void Drag(tk2dUIItem item, Vector3 from, Vector3 to)
        {
            Engine.MousePosition = from;
            item.SimulateDown();
            Engine.MousePosition = to;
            item.SimulateRelease();
        }

        [Fact]
        public void AnAnimationAdapterKeepsTheScaleOfItsSpriteAndTextUntilAnimated()
        {
            var go = new GameObject("label");
            var sprite = go.AddComponent<tk2dSprite>();
            sprite.scale = new Vector3(2, 2, 1);
            var text = new GameObject("text").AddComponent<tk2dTextMesh>();
            text.scale = new Vector3(0.5f, 0.5f, 1);
            var adapter = go.AddComponent<tk2dAnimationAdapter>();
            text.gameObject.AddComponent<tk2dAnimationAdapter>();

            // Adapters must not change the sprite's (2, 2, 1) or the text's (0.5, 0.5, 1) until
            // adapter.scale is set; after that, the sprite follows on the next frame.
            Engine.RunFrames(2);
            Assert.Equal(new Vector3(2, 2, 1), sprite.scale);
            Assert.Equal(new Vector3(0.5f, 0.5f, 1), text.scale);

            adapter.scale = new Vector3(3, 3, 1);
            Engine.RunFrames(1);
            Assert.Equal(new Vector3(3, 3, 1), sprite.scale);
        }

        [Fact]
        public void ADividerIsTheSameWallWhicheverCellComesFirst()
        {
            // DividerKey must compare and hash alike in either cell order: (1,3)-(1,2) finds this
            // key, but (1,2)-(2,2) does not.
            var walls = new HashSet<DividerKey> { new DividerKey(new RectPoint(1, 2), new RectPoint(1, 3)) };

            Assert.Contains(new DividerKey(new RectPoint(1, 3), new RectPoint(1, 2)), walls);
            Assert.DoesNotContain(new DividerKey(new RectPoint(1, 2), new RectPoint(2, 2)), walls);
        }
    }
}
