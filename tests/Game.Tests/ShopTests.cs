using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Domain;
using Host;
using Items.Common;
using State;
using Store;
using UnityEngine;
using View.M3;
using View.M3.DLS;
using View.Shop;
using Xunit;

namespace Game.Tests
{
    public class ShopTests : IDisposable
    {
        /// <summary>
        /// Instantiates on spawn and only records despawned transforms in order, so the test can
        /// check which rows Clear hands back.
        /// </summary>
        private class Pool : IPool
        {
            public readonly List<Transform> Despawned = new List<Transform>();

            public Transform Spawn(Transform prefab)
            {
                return UnityEngine.Object.Instantiate(prefab);
            }

            public void Despawn(Transform transform)
            {
                Despawned.Add(transform);
            }
        }

        public void Dispose()
        {
            AppStore.AnswersPaid = false;
        }

        private static string StartWithALevelDone(JsonSave save)
        {
            save.completed.Add("level1_1");
            var dir = HopoverScreensTests.StartGame(save);
            GameScene.Click("TitleVM.Play");
            GameScene.Click("LevelsView.OpenShop");
            return dir;
        }

        [Fact]
        public void ItemsControllerLaysRowsOutByTheRowSizeAndClearsThroughThePool()
        {
            Engine.Reset();
            var prefab = Engine.CreatePrefab("Row").AddComponent<ShopItem>();
            var items = new GameObject("Items").AddComponent<ShopItems>();
            items.Prefab = prefab;
            items.Alignment = ItemsAlignment.Center;
            var pool = new Pool();
            // Centered rows are one unit apart around zero, at x = i - (n-1)/2. For three rows
            // that is -1, 0, 1.
            var rows = Enumerable.Range(0, 3).Select(i => items.AddOne(pool)).ToList();
            Assert.Equal(new[] {-1f, 0f, 1f}, rows.Select(r => r.transform.localPosition.x));

            items.Remove(rows[0]);
            // Removing the first row re-centers the two left: with n = 2 they sit at 0 - 0.5 and 1
            // - 0.5.
            Assert.Equal(new[] {-0.5f, 0.5f}, items.Items.Select(r => r.transform.localPosition.x));

            items.Layout = ItemsLayout.Vertical;
            items.Direction = ItemsDirection.Inverse;
            items.Alignment = ItemsAlignment.Left;
            // AddInstance parents an existing object under the items. With vertical, inverse and
            // left settings the three rows then get y of 0, 1 and 2.
            var adopted = items.AddInstance(UnityEngine.Object.Instantiate(prefab));
            Assert.Same(items.transform, adopted.transform.parent);
            Assert.Equal(new[] {0f, 1f, 2f}, items.Items.Select(r => r.transform.localPosition.y));

            items.Clear(pool);
            Assert.Empty(items.Items);
            // Clear despawns the three rows in order. The row taken out by Remove never reaches
            // the pool, since Remove takes no pool.
            Assert.Equal(new[] {rows[1].transform, rows[2].transform, adopted.transform}, pool.Despawned);
        }

        [Fact]
        public void EachProductChangesTheSave()
        {
            GameScene.Start(null);
            var save = StateHolder.Instance.Save;
            var products = new GameObject("Products");
            // Each product is added as a component of one object and acquired. Aquire writes into
            // the shared save read below.
            Action<Type> aquire = type => ((DLSProduct)products.AddComponent(type)).Aquire();

            aquire(typeof(DLSCoins50));
            aquire(typeof(DLSCoins100));
            // 50 and 100 coins give 150.
            Assert.Equal(150, save.coins);
            aquire(typeof(DLSHints1));
            aquire(typeof(DLSHints2));
            Assert.Equal(3, save.hints);
            aquire(typeof(DLSRainbow));
            aquire(typeof(DLSBombs));
            aquire(typeof(DLSRainbowBomb));
            aquire(typeof(DLSRainbowBombs));
            // Rainbow and Bombs are each counted twice across the four products.
            Assert.Equal(new Dictionary<string, int> {{"Rainbow", 2}, {"Bombs", 2}, {"RainbowBomb", 1}}, save.Boosters);

            var minutes = new Dictionary<Type, int>
            {
                {typeof(DLSLives30Min), 30}, {typeof(DLSLives1Hour), 60}, {typeof(DLSLives2Hours), 120},
                {typeof(DLSLives4Hours), 240}, {typeof(DLSLives1Day), 1440}, {typeof(DLSLives2Days), 2880}
            };
            foreach (var product in minutes)
            {
                // The unlimited-lives date is reset so each product is measured alone. A 30-minute
                // product must leave between 30.9 and 31 minutes.
                save.unlimitedLivesTillDate = default(DateTime);
                aquire(product.Key);
                Assert.InRange(save.UnlimitedLivesSecondsLeft() / 60, product.Value + 0.9, product.Value + 1);
            }
            // Without a reset, 30 minutes add to what the two-day product left: 2880 + 1 + 30
            // gives a range of 2911.9 to 2912.
            aquire(typeof(DLSLives30Min));
            Assert.InRange(save.UnlimitedLivesSecondsLeft() / 60, 2880 + 1 + 30.9, 2880 + 1 + 31);
        }

        [Fact]
        public void AnUnpaidPackGrantsNothingAndSaysSo()
        {
            var dir = StartWithALevelDone(new JsonSave {hints = 1, Version = 4});
            // The hints pack is rendered first, so index 0 clicks it.
            Assert.Contains("ShopItems: hints_pack\n  ShopItems: boosters_pack", GameScene.Render());
            GameScene.Click("ShopItems", 0);
            Assert.Contains("MessageView.Text: purchase_failed", GameScene.Render());
            // The file on disk still shows Version 4, one hint and no purchases after the failed
            // purchase.
            var saved = GameStartTests.SavedFile(dir);
            Assert.Equal(4, saved.Version);
            Assert.Equal(1, saved.hints);
            Assert.Equal(0, saved.purchases);
        }

        [Fact]
        public void APaidPackGrantsItsProductsAndCountsAPurchase()
        {
            var dir = StartWithALevelDone(new JsonSave {hints = 1});
            AppStore.AnswersPaid = true;
            GameScene.Click("ShopItems", 0);
            var saved = GameStartTests.SavedFile(dir);
            // The paid pack adds two hints to the one held and 100 coins, and counts one purchase.
            Assert.Equal(3, saved.hints);
            Assert.Equal(100, saved.coins);
            Assert.Equal(1, saved.purchases);
            Assert.DoesNotContain("View: MessageView", GameScene.Render());
            GameScene.Click("ShopView.Back");
            // Back returns to the levels view, which must show the new hint count.
            Assert.Contains("LevelsView.Hints: 3\n", GameScene.Render());
        }
    }
}
