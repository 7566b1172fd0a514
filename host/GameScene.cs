// The wider game built in code, as its Unity scenes would hold it: a builder for each scene the code
// loads by name, and a blank placeholder prefab for each view it loads from Resources/Core, with one
// binding per key of the view's key class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Assets.MeldeFen.Common.Utils;
using Assets.Scripts;
using Assets.Scripts.Grid;
using Assets.Scripts.View;
using Assets.TK2DEasyBinding.Bindings;
using Assets.TK2DEasyBinding.Core;
using Gamelogic.Grids;
using Items.Common;
using MeldeFen.TK2DEasyBinding.MonoView;
using UnityEngine;
using UnityEngine.SceneManagement;
using View;
using View.Challenge;
using View.M3;
using View.M3.DLS;
using View.MonoView;
using MeldeFen.Match3.Code;
using MeldeFen.TK2DEasyBinding.Extensions;
using SceneController;
using Tree;
using View.Shop;
using Object = UnityEngine.Object;

namespace Host
{
    public static class GameScene
    {
        public const string FirstScene = "TitleScene";

        /// <summary>
        /// The scenes by the names the code loads; each builder makes the scene's objects.
        /// </summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>
        {
            {FirstScene, BuildTitle}, {"HopoverScene", HopoverScene.Build}, {"HopoverLevelsScene", BuildLevels}, {"M3Scene", BuildM3}, {"TreeScene", BuildTree}
        };

        /// <summary>
        /// The views that load from Resources/Core/NAME, with their key classes.
        /// </summary>
        public static readonly Dictionary<string, Type> Views = new Dictionary<string, Type>
        {
            {"TitleView", typeof(TitleVM)}, {"MessageView", typeof(MessageView)}, {"SettingsView", typeof(SettingsView)},
            {"LanguageSelectView", typeof(LanguageSelectView)}, {"ResourceEmitterView", typeof(ResourceEmitterBindingView)},
            {"BoardView", typeof(BoardView)}, {"LevelsView", typeof(LevelsView)}, {"ShopView", typeof(ShopView)},
            {"PauseView", typeof(PauseView)}, {"OneMoreView", typeof(OneMoreView)},
            {"M3StartView", typeof(M3StartView)}, {"M3BoardView", typeof(M3BoardView)}, {"M3VictoryView", typeof(M3VictoryView)},
            {"M3OutOfMovesView", typeof(M3OutOfMovesView)}, {"M3TryAgainView", typeof(M3TryAgainView)},
            {"M3ChooseCellView", typeof(M3ChooseCellView)}, {"M3OutOfPickaxesView", typeof(M3OutOfPickaxesView)}, {"M3OutOfLivesView", typeof(M3OutOfLivesView)},
            {"M3BoosterPurchaseView", typeof(M3BoosterPurchaseView)}, {"M3DSLView", typeof(M3DSLView)},
            {"DiggerBoardView", typeof(DiggerBoardView)}, {"LoadingView", typeof(LoadingView)}
        };

        /// <summary>
        /// The inspector values of a view prefab beside its bindings.
        /// </summary>
        public static readonly Dictionary<string, Action<GameObject>> Inspector = new Dictionary<string, Action<GameObject>>
        {
            {"TitleView", SetSoundButtons}, {"ShopView", SetShopPacks}, {"PauseView", SetPauseButtons}, {"M3DSLView", SetBoxChests}, {"DiggerBoardView", p => p.AddComponent<DiggerGameController>()}
        };

        /// <summary>
        /// Keys bound to a list, with the class of its items (a binding per public field).
        /// </summary>
        public static readonly Dictionary<string, Type> Lists = new Dictionary<string, Type>
        {
            {"LanguageSelectView.Languages", typeof(LanguageItem)}, {"LevelsView.Click", typeof(LevelItem)}, {"M3StartView.Targets", typeof(ValueItem)},
            {"M3BoardView.Targets", typeof(ValueItem)}, {"M3OutOfMovesView.Targets", typeof(ValueItem)},
            {"M3StartView.Boosters", typeof(ValueItem)}
        };

        /// <summary>
        /// Keys shown as text besides those ending in Text; Is and Has keys are visibility,
        /// Sprite and Color keys set those, and the others are buttons.
        /// </summary>
        public static readonly HashSet<string> TextKeys = new HashSet<string> {"M3Puzzle", "M3Lives", "M3Progress", "Text", "PackName", "CloudSaveDate", "LevelName", "Steps", "PickaxeCount", "Price", "Value", "Hints", "Coins", "Amount", "CloudSaveHopover", "CloudSaveM3"};

        /// <summary>
        /// The board of the match-3 scene, while it is the scene.
        /// </summary>
        public static GameM3Scene Board;

        /// <summary>
        /// Starts the game as the player would: the persistent data folder (a new temporary one
        /// when saveDir is null), the bundled text assets from data/Resources, the prefabs, then
        /// the first scene.
        /// </summary>
        public static void Start(string saveDir, int? seed = null, bool device = false)
        {
            Engine.Reset();
            if (seed.HasValue) Engine.Seed(seed.Value);
            Engine.IsEditor = !device;
            Engine.PersistentDataPath = Path.GetFullPath(saveDir ?? Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N")));
            // A new process in Unity: NewFileUtils looks for its folders again.
            typeof(NewFileUtils).GetField("_persistentDataPaths", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // The platform and the Play Games sign-in of a new process.
            typeof(Platform.Platf).GetField("_inst", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(GooglePlayGames.PlayGamesPlatform).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            var resources = Path.Combine(M3Scene.RepoRoot(), "data", "Resources");
            foreach (var file in Directory.GetFiles(resources, "*.json", SearchOption.AllDirectories))
            {
                var name = Path.ChangeExtension(Path.GetRelativePath(resources, file), null).Replace('\\', '/');
                Engine.RegisterResource(name, new TextAsset(File.ReadAllText(file)));
            }
            foreach (var view in Views)
            {
                var prefab = ViewPrefab(view.Key, view.Value);
                if (Inspector.ContainsKey(view.Key)) Inspector[view.Key](prefab);
                Engine.RegisterResource("Core/" + view.Key, prefab);
            }
            var black = Engine.CreatePrefab("BlackView");
            black.AddComponent<tk2dSprite>();
            Engine.RegisterResource("Core/BlackView", black);
            Engine.RegisterResource("Core/CrownChallenge", CrownChallengePrefab());
            foreach (var scene in Scenes)
            {
                Engine.RegisterScene(scene.Key, scene.Value);
            }
            SceneManager.LoadScene(FirstScene);
            Settle();
        }

        /// <summary>
        /// What every scene holds: the binding root, the UI audio and the back key.
        /// </summary>
        public static void BuildCommon()
        {
            Board = null;
            var ui = new GameObject("UI");
            ui.AddComponent<EasyBindingRoot>();
            ui.AddComponent<EasyBinding>();
            var audio = new GameObject("tk2dUIAudioManager");
            audio.AddComponent<AudioSource>();
            audio.AddComponent<tk2dUIAudioManager>();
            new GameObject("KeyListener").AddComponent<KeyListener>();
        }

        private static void BuildTitle()
        {
            BuildCommon();
            // The title and the settings view (hidden until opened) under one root, where the
            // title's sound buttons and the settings view's share their bindings.
            var views = new GameObject("TitleViews");
            views.AddComponent<EasyBindingRoot>();
            var title = (GameObject)Object.Instantiate(Resources.Load("Core/TitleView"), views.transform);
            title.GetComponent<TitleViewHandler>().BgMusic = new AudioClip {name = "BgMusic"};
            ((GameObject)Object.Instantiate(Resources.Load("Core/SettingsView"), views.transform)).SetActive(false);
            var part = Engine.CreatePrefab("HexGridPart");
            part.AddComponent<tk2dSprite>();
            part.AddComponent<DiggerPartController>();
            new GameObject("Prefabs").AddComponent<Prefabs>().hexGridPart = part.transform;
        }

        private static void BuildLevels()
        {
            BuildCommon();
            ((GameObject)Object.Instantiate(Resources.Load("Core/LevelsView"))).AddComponent<EasyBindingRoot>();
        }

        /// <summary>
        /// The shop's rows (a label and a button each) and its packs: each sku with the products
        /// it grants, children of the view.
        /// </summary>
        private static void SetShopPacks(GameObject prefab)
        {
            var row = Engine.CreatePrefab("ShopItem");
            var item = row.AddComponent<ShopItem>();
            row.AddComponent<tk2dUIItem>();
            Engine.CreatePrefab("Sku", row.transform).AddComponent<tk2dTextMesh>();
            var shop = prefab.GetComponent<ShopViewHandler>();
            shop.Items = Engine.CreatePrefab("ShopItems", prefab.transform).AddComponent<ShopItems>();
            shop.Items.Prefab = item;
            shop.Items.Layout = ItemsLayout.Vertical;
            var products = Engine.CreatePrefab("Products", prefab.transform).transform;
            shop.Prizes = new List<ShopPrizeTuple>
            {
                Pack("hints_pack", products, typeof(DLSHints2), typeof(DLSCoins100)),
                Pack("boosters_pack", products, typeof(DLSRainbowBombs), typeof(DLSRainbowBomb), typeof(DLSLives1Hour))
            };
        }

        /// <summary>
        /// The pause's backdrop, the resume button's place that the other buttons slide out
        /// from, its Levels and Restart buttons and the sound buttons.
        /// </summary>
        private static void SetPauseButtons(GameObject prefab)
        {
            Engine.CreatePrefab("BlackBG", prefab.transform).AddComponent<tk2dSprite>();
            Engine.CreatePrefab("ResumeButton", Engine.CreatePrefab("UpperLeft", prefab.transform).transform);
            var pause = prefab.GetComponent<PauseViewHandler>();
            pause.Buttons = new[] {"Levels", "Restart"}.Select(name => prefab.transform.Find(name)).ToArray();
            SetSoundButtons(prefab);
        }

        /// <summary>
        /// The sound and music buttons and their off marks, which the title and the pause bind by
        /// the settings view's keys.
        /// </summary>
        private static void SetSoundButtons(GameObject prefab)
        {
            foreach (var key in new[] {"SoundButton", "MusicButton", "IsSoundOff", "IsMusicOff"})
            {
                Bind(prefab.transform, key, "SettingsView." + key);
            }
        }

        /// <summary>
        /// The crown challenge that CrownChallenge.Instance loads: its button with the crowns and
        /// the time left, the warning with its crown, the rules and new-crown views with their
        /// rows, the crown sound and a placeholder prefab for each crown's booster.
        /// </summary>
        private static GameObject CrownChallengePrefab()
        {
            var prefab = Engine.CreatePrefab("CrownChallenge");
            var crown = prefab.AddComponent<CrownChallenge>();
            crown.Button = Engine.CreatePrefab("Button", prefab.transform).AddComponent<tk2dUIItem>();
            crown.ButtonText = Engine.CreatePrefab("ButtonText", crown.Button.transform).AddComponent<tk2dTextMesh>();
            crown.ButtonSprite = Engine.CreatePrefab("ButtonSprite", crown.Button.transform).AddComponent<tk2dSprite>();
            crown.TimeText = Engine.CreatePrefab("TimeText", crown.Button.transform).AddComponent<tk2dTextMesh>();
            crown.Warning = Engine.CreatePrefab("Warning", prefab.transform);
            crown.WarningSprite = Engine.CreatePrefab("WarningSprite", crown.Warning.transform).AddComponent<tk2dSprite>();
            crown.Warning.SetActive(false);
            var row = Engine.CreatePrefab("Crown").AddComponent<CrownChallengeRulesItemView>();
            row.Sprite = Engine.CreatePrefab("Sprite", row.transform).AddComponent<tk2dSprite>();
            row.Pivot = Engine.CreatePrefab("Pivot", row.transform).transform;
            crown.RulesView = CrownView<CrownChallengeRulesView>("RulesView", prefab.transform, row);
            crown.NewCrownView = CrownView<NewCrownView>("NewCrownView", prefab.transform, row);
            crown.GetCrownSound = new AudioClip {name = "GetCrownSound"};
            crown.Boosters = new[] {"BombMatch5", "RainbowToken", "SmartRocketPackToken"}.Select(name => Engine.CreatePrefab(name)).ToArray();
            return prefab;
        }

        private static T CrownView<T>(string name, Transform parent, CrownChallengeRulesItemView row) where T : SimpleView
        {
            var view = Engine.CreatePrefab(name, parent).AddComponent<T>();
            foreach (var button in new[] {"BgButton", "OkButton", "CloseButton"})
            {
                typeof(T).GetField(button).SetValue(view, Engine.CreatePrefab(button, view.transform).AddComponent<tk2dUIItem>());
            }
            var items = Engine.CreatePrefab("ItemsView", view.transform).AddComponent<CrownChallengeRulesItemsView>();
            items.Prefab = row;
            typeof(T).GetField("ItemsView").SetValue(view, items);
            return view;
        }

        /// <summary>
        /// The daily box: its text, the chest that it lays out (a sprite, a shadow and the item
        /// that takes the tap) and nine products, children of the view.
        /// </summary>
        private static void SetBoxChests(GameObject prefab)
        {
            var box = prefab.GetComponent<M3DSLViewHandler>();
            box.TextMesh = Engine.CreatePrefab("TextMesh", prefab.transform).AddComponent<tk2dTextMesh>();
            box.OpenChest = new AudioClip {name = "OpenChest"};
            box.Chest = Engine.CreatePrefab("Chest").AddComponent<DLSChest>();
            box.Chest.gameObject.AddComponent<tk2dUIItem>();
            box.Chest.Sprite = Engine.CreatePrefab("Sprite", box.Chest.transform).AddComponent<tk2dSprite>();
            box.Chest.Shadow = Engine.CreatePrefab("Shadow", box.Chest.transform).AddComponent<tk2dSprite>();
            var products = Engine.CreatePrefab("Products", prefab.transform).transform;
            box.List = new[] {typeof(DLSCoins50), typeof(DLSCoins100), typeof(DLSHints1), typeof(DLSHints2), typeof(DLSBombs), typeof(DLSRainbow), typeof(DLSRainbowBomb), typeof(DLSPickaxe), typeof(DLSLives1Hour)}
                .Select(t => (DLSProduct)Engine.CreatePrefab(t.Name, products).AddComponent(t)).ToList();
        }

        private static ShopPrizeTuple Pack(string sku, Transform parent, params Type[] products)
        {
            return new ShopPrizeTuple {sku = sku, products = products.Select(t => (DLSProduct)Engine.CreatePrefab(t.Name, parent).AddComponent(t)).ToList()};
        }

        /// <summary>
        /// The game's match-3 scene: the board as the m3 host builds it, started by
        /// M3SceneController with the game's UI.
        /// </summary>
        private static void BuildM3()
        {
            BuildCommon();
            // The scene holds the start and board views under one parent, hidden until opened.
            var views = new GameObject("M3Views");
            views.AddComponent<EasyBindingRoot>();
            foreach (var name in new[] {"M3StartView", "M3BoardView"})
            {
                var view = (GameObject)Object.Instantiate(Resources.Load("Core/" + name), views.transform);
                view.SetActive(false);
            }
            new GameObject("MainCamera").AddComponent<tk2dCamera>();
            Board = new GameM3Scene();
            Board.BuildBoard();
            var controller = new GameObject("M3SceneController").AddComponent<M3SceneController>();
            controller.m3Core = Board.Core;
            controller.boardUIItem = Board.Board;
            controller.uiController = new GameObject("M3UI").AddComponent<BlackiesM3UIController>();
            controller.soundController = new GameObject("Sound").AddComponent<M3SoundController>();
        }

        private static void BuildTree()
        {
            BuildCommon();
            new GameObject("TreeView").AddComponent<TreeView>();
        }

        /// <summary>
        /// A view prefab: its handler (NAME or NAMEHandler), the root visibility binding
        /// KEYS.IsVisible, and a child with one binding for each other key.
        /// </summary>
        public static GameObject ViewPrefab(string name, Type keys)
        {
            var prefab = Engine.CreatePrefab(name);
            var handler = (MonoAchetype)prefab.AddComponent(keys.Assembly.GetTypes().First(t => t.Name == name + "Handler" || t.Name == name && typeof(MonoAchetype).IsAssignableFrom(t)));
            handler.Path = name;
            prefab.AddComponent<tk2dVisibilityBinding>().Path = keys.Name + ".IsVisible";
            foreach (var key in keys.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.Name != "IsVisible"))
            {
                Bind(prefab.transform, key.Name, keys.Name + "." + key.Name);
            }
            foreach (var field in handler.GetType().GetFields().Where(f => f.FieldType == typeof(tk2dBaseSprite)))
            {
                field.SetValue(handler, Engine.CreatePrefab(field.Name, prefab.transform).AddComponent<tk2dSprite>());
            }
            // The pieces that a handler's fields point at, and the ones it finds by path.
            foreach (var field in handler.GetType().GetFields().Where(f => f.FieldType == typeof(GameObject) || f.FieldType == typeof(Transform) || f.FieldType == typeof(tk2dCameraAnchor)))
            {
                var piece = Engine.CreatePrefab(field.Name, prefab.transform);
                field.SetValue(handler, field.FieldType == typeof(GameObject) ? piece : field.FieldType == typeof(Transform) ? piece.transform : piece.AddComponent(field.FieldType));
            }
            foreach (var field in handler.GetType().GetFields().Where(f => f.FieldType == typeof(Transform[])))
            {
                field.SetValue(handler, Enumerable.Range(0, 2).Select(i => Engine.CreatePrefab(field.Name + i, prefab.transform).transform).ToArray());
            }
            return prefab;
        }

        private static void Bind(Transform parent, string key, string path)
        {
            var go = Engine.CreatePrefab(key, parent);
            if (Lists.ContainsKey(path))
            {
                var row = Engine.CreatePrefab(key + "Row");
                var layout = row.AddComponent<tk2dUILayout>();
                foreach (var field in Lists[path].GetFields())
                {
                    Bind(row.transform, field.Name, field.Name);
                }
                var items = go.AddComponent<tk2dItemsBinding>();
                items.PrefabItem = layout;
                items.Path = path;
            }
            else if (key.StartsWith("Is") || key.StartsWith("Has"))
                go.AddComponent<tk2dVisibilityBinding>().Path = path;
            else if (key.EndsWith("Sprite"))
            {
                go.AddComponent<tk2dSprite>();
                go.AddComponent<tk2dSpriteBinding>().Path = path;
            }
            else if (key.EndsWith("Color"))
            {
                go.AddComponent<tk2dSprite>();
                go.AddComponent<tk2dColorBinding>().Path = path;
            }
            else if (key.EndsWith("Text") || TextKeys.Contains(key))
            {
                go.AddComponent<tk2dTextMesh>();
                go.AddComponent<tk2dTextBinding>().Path = path;
            }
            else
            {
                go.AddComponent<tk2dUIItem>();
                go.AddComponent<tk2dOnClickBinding>().Path = path;
            }
        }

        /// <summary>
        /// Runs two seconds of frames: the fades, the view tweens and a scene load end in that time.
        /// </summary>
        public static void Settle()
        {
            Engine.RunSeconds(2);
        }

        public static string Run(string[] words)
        {
            if (Board != null && new[] {"swap", "tap", "double", "auto"}.Contains(words[0])) return Board.Run(words);
            switch (words[0])
            {
                case "show":
                    return Render();
                case "click":
                    Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
                    return Render();
                case "jump":
                    HopoverScene.Jump(new RectPoint(int.Parse(words[1]), int.Parse(words[2])), new RectPoint(int.Parse(words[3]), int.Parse(words[4])));
                    Settle();
                    return Render();
                case "press":
                    GameObject.Find(words[1]).GetComponentInChildren<tk2dUIItem>().SimulateClick();
                    Settle();
                    return Render();
                case "key":
                    Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                    Settle();
                    return Render();
                default:
                    return "unknown command: " + words[0] + "\n";
            }
        }

        /// <summary>
        /// Clicks the button bound to the path in an open view, or row I of the list bound to it,
        /// or row I of the rows under the object of that name.
        /// </summary>
        public static void Click(string path, int index = 0)
        {
            var list = Object.FindObjectsOfType<tk2dItemsBinding>().FirstOrDefault(l => l.Path == path);
            var rows = GameObject.Find(path);
            var button = list != null
                ? list.ItemBindings[index].Bindings.Root.GetComponentInChildren<tk2dUIItem>()
                : rows != null
                    ? rows.transform.GetChild(index).GetComponentInChildren<tk2dUIItem>()
                    : Object.FindObjectsOfType<tk2dOnClickBinding>().First(b => b.Path == path).GetComponent<tk2dUIItem>();
            button.SimulateClick();
            Settle();
        }

        /// <summary>
        /// The scene's name, then each open view: its texts, sprites, lists and visibility flags,
        /// and the hop-over board where the scene has one.
        /// </summary>
        public static string Render()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Scene: " + SceneManager.GetActiveScene().name);
            foreach (var view in Object.FindObjectsOfType<MonoAchetype>().Where(v => Views.ContainsKey(v.Path ?? "")))
            {
                sb.AppendLine("View: " + view.Path);
                foreach (var binding in view.GetComponentsInChildren<tk2dBinding>(true).Where(b => b.gameObject != view.gameObject && (b is tk2dItemsBinding || b.GetComponentInParent<tk2dItemsBinding>() == null)))
                {
                    var text = Text(binding);
                    if (text != null) sb.AppendLine("  " + binding.Path + ": " + text);
                }
                foreach (var row in view.GetComponentsInChildren<ItemController>())
                {
                    sb.AppendLine("  " + row.transform.parent.name + ": " + string.Join(" ", row.GetComponentsInChildren<tk2dTextMesh>().Select(t => t.text)));
                }
            }
            var crown = Object.FindObjectOfType<CrownChallenge>();
            if (crown != null)
            {
                if (crown.Button.gameObject.activeInHierarchy) sb.AppendLine("CrownChallenge.Button: " + crown.ButtonText.text + " " + crown.ButtonSprite.CurrentSprite.name + " " + crown.TimeText.text);
                if (crown.Warning.activeSelf) sb.AppendLine("CrownChallenge.Warning: " + crown.WarningSprite.CurrentSprite.name);
                foreach (var view in new SimpleView[] {crown.RulesView, crown.NewCrownView}.Where(v => v.gameObject.activeSelf))
                {
                    sb.AppendLine("View: " + view.name + ": " + string.Join(", ", view.GetComponentsInChildren<CrownChallengeRulesItemView>().Select(r => r.Sprite.CurrentSprite.name + " " + r.Pivot.GetChild(0).name)));
                }
            }
            if (Object.FindObjectOfType<GridBuilder>() != null) sb.Append(HopoverScene.Render());
            var digger = Object.FindObjectOfType<DiggerGameController>();
            if (digger != null)
                sb.AppendLine("Digger: " + string.Join(" ", digger.GetComponentsInChildren<DiggerPartController>().Select(p => p.point.X + "," + p.point.Y)));
            if (Board != null && Board.Core.map != null)
            {
                sb.AppendLine("Board:");
                sb.Append(Board.Rows());
                foreach (var target in Board.Core.targets)
                {
                    sb.AppendLine("Target: " + target.Type + " " + target.tokenColor + " " + Board.Core.PuzzleValues.GetValue(target.Type, target.tokenColor) + "/" + target.amount);
                }
            }
            return sb.ToString();
        }

        private static string Text(tk2dBinding binding)
        {
            if (binding is tk2dVisibilityBinding) return binding.gameObject.activeSelf ? "visible" : "hidden";
            if (binding is tk2dOnClickBinding) return binding.gameObject.activeSelf ? null : "hidden";
            if (binding is tk2dTextBinding) return (string)binding.Value();
            if (binding is tk2dSpriteBinding)
            {
                var sprite = binding.GetComponent<tk2dBaseSprite>().CurrentSprite;
                return sprite == null ? "" : sprite.name;
            }
            if (binding is tk2dItemsBinding items)
                return string.Join(", ", items.ItemBindings.Select(i => string.Join(" ", i.Bindings.Root.GetComponentsInChildren<tk2dBinding>().Select(Text).Where(t => t != null))));
            return null;
        }
    }

    /// <summary>
    /// The m3 host's board inside the game: after a board command it prints the game's views and
    /// the board under them.
    /// </summary>
    public class GameM3Scene : M3Scene
    {
        public override string Render()
        {
            return GameScene.Render();
        }
    }
}
