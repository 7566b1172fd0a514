// The match-3 scene built in code, as the Unity scene would hold it: the launcher and the objects its
// fields point at, the binding roots of the UI, and a blank placeholder prefab for every token class
// and mechanic node.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Assets.MeldeFen.Match3;
using Assets.TK2DEasyBinding.Bindings;
using Assets.TK2DEasyBinding.Core;
using MeldeFen.Match3.Code;
using MeldeFen.Match3.Code.Mechanic.Behaviour;
using MeldeFen.Match3.Code.Mechanic.CustomMechanic;
using MeldeFen.Match3.Code.Control;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Mechanic.Token.Collectable;
using MeldeFen.Match3.Code.Mechanic.Token.LineBomb;
using MeldeFen.Match3.Code.Mechanic.Token.ResponsiveUI;
using MeldeFen.Match3.Code.Mock;
using MeldeFen.Match3.Code.Puzzle;
using MeldeFen.Match3.Code.Token;
using MeldeFen.Match3.Code.Tutorial;
using MeldeFen.M3Line.Code;
using MeldeFen.Match3.Token;
using MeldeFen.TK2DEasyBinding;
using Gamelogic.Grids;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Host
{
    /// <summary>
    /// Builds the match-3 objects in code and drives them as text. Start builds and configures the
    /// scene. Run turns each command's words into presses, releases, clicks or key input. Most
    /// commands then call Settle, which runs frames until the board is idle and returns Render's
    /// text picture of the board, moves and goals.
    /// </summary>
    public class M3Scene
    {
        /// <summary>
        /// Set by BuildBoard. Run, Render and the press helpers read the grid, cells, targets and
        /// busy state from here.
        /// </summary>
        public M3Core Core;
        /// <summary>
        /// Set by BuildUI. Click searches its children for bindings, and Render reads its level,
        /// move and state texts.
        /// </summary>
        public M3UIController UI;
        public M3Launcher Launcher;
        /// <summary>
        /// Stays null until the "lesson" command makes one; Render prints a lesson line only once
        /// it is set.
        /// </summary>
        public TutorialController Lesson;
        /// <summary>
        /// The item that Press and Release simulate finger down and up on; BuildUI hands it to the
        /// launcher as boardUIItem.
        /// </summary>
        public tk2dUIItem Board;

        public static string RepoRoot()
        {
            // Walks up from the program's base directory, one parent at a time, until a folder
            // holds Game.csproj.
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Game.csproj"))) dir = dir.Parent;
            // If no ancestor holds the project file, the walk reaches the root (Parent is null)
            // and the current directory "." is used instead.
            return dir == null ? "." : dir.FullName;
        }

        /// <summary>
        /// With line set, the launcher's IsLine is ticked and level is its TestLevel.
        /// </summary>
        public static M3Scene Start(string dataDir, int? seed = null, bool line = false, int level = 10)
        {
            Engine.Reset();
            // The seed is only passed to the engine when the caller gives one.
            if (seed.HasValue) Engine.Seed(seed.Value);
            Engine.IsEditor = true;
            // A relative data folder is resolved against the current working directory, so the
            // engine gets an absolute path.
            Engine.PersistentDataPath = Path.GetFullPath(dataDir);
            var scene = new M3Scene();
            scene.Build();
            // IsLine and TestLevel are set after Build but before any frame runs, so the launcher
            // already holds them when frames start.
            scene.Launcher.IsLine = line;
            scene.Launcher.TestLevel = level;
            // Two frames run before the scene is returned, so the first Render comes after them.
            Engine.RunFrames(2);
            return scene;
        }

        private void Build()
        {
            // BuildBoard must come first: BuildUI hands Core and Board to the launcher, and with
            // the order swapped both would still be null.
            BuildBoard();
            BuildUI();
        }

        /// <summary>
        /// The board: the token prefabs, the board with its mechanic nodes, and the item that
        /// takes the finger on it.
        /// </summary>
        public void BuildBoard()
        {
            // One pass over the concrete, non-generic classes of the match-3 assembly. Token
            // prefabs, mechanic nodes and line enemies are all picked from this list.
            var types = typeof(M3Core).Assembly.GetTypes().Where(t => !t.IsAbstract && !t.IsGenericType).ToList();

            var prefabs = new GameObject("M3Prefabs").AddComponent<M3Prefabs>();
            foreach (var type in types.Where(t => typeof(AbstractToken).IsAssignableFrom(t)))
            {
                // Each concrete token class gets one prefab named after the class, e.g. a class
                // GunToken gives a prefab "GunToken".
                prefabs.Prefabs.Add(TokenPrefab(type, type.Name));
            }
            // Parts runs only after every token prefab exists, so a token field that names another
            // token class can find that class's prefab. The ToList copy keeps the loop over the
            // prefabs as they stood here.
            foreach (var prefab in prefabs.Prefabs.ToList())
            {
                Parts(prefab.GetComponent<AbstractToken>(), prefabs);
            }
            // The pictures of the goals that PuzzleConsts does not name, under the goal's name, each
            // carrying a collectable class of that goal.
            foreach (var collectable in prefabs.Prefabs.Select(p => p.GetComponent<ICollectableMechanic>()).Where(c => c != null && !PuzzleConsts.GOs.ContainsKey(c.PuzzleTargetType)).ToList())
            {
                // A goal whose name already has a prefab is skipped. When two collectable classes
                // share a goal, only the first adds one; the later ones find it here.
                if (prefabs.GetGOByName(collectable.PuzzleTargetType.ToString()) != null) continue;
                // The new prefab carries the collectable's own class but takes the goal's name, so
                // a lookup by the goal's name finds a token of that class.
                prefabs.Prefabs.Add(TokenPrefab(collectable.GetType(), collectable.PuzzleTargetType.ToString()));
                Parts(prefabs.Prefabs.Last().GetComponent<AbstractToken>(), prefabs);
            }
            prefabs.instructorBlock = Engine.CreatePrefab("Instructor").AddComponent<InstructorController>();
            prefabs.instructorFinger = Engine.CreatePrefab("Finger").AddComponent<FingerController>();
            // The finger gets its sprite before Parts runs. Parts only fills fields that are still
            // null or arrays, so a sprite field that is already set is left alone.
            prefabs.instructorFinger.gameObject.AddComponent<tk2dSprite>();
            prefabs.instructorMask = Engine.CreatePrefab("Mask").AddComponent<tk2dUIMask>().transform;
            Parts(prefabs.instructorBlock, prefabs);
            Parts(prefabs.instructorFinger, prefabs);

            var root = new GameObject("M3");
            var mechanics = new GameObject("MECHANICS").transform;
            // Mechanic nodes are placed under M3/MECHANICS, as the scene holds them.
            mechanics.parent = root.transform;
            Core = root.AddComponent<M3Core>();
            foreach (var type in types.Where(t => typeof(AbstractMechanicBehaviour).IsAssignableFrom(t)))
            {
                // Each mechanic behaviour class gets a prefab from NodePrefab, and a copy of it is
                // instantiated under MECHANICS. The prefab itself stays outside the M3 root.
                Object.Instantiate(NodePrefab(type, prefabs, types), mechanics);
            }
            Board = new GameObject("Board").AddComponent<tk2dUIItem>();
        }

        /// <summary>
        /// The standalone player's UI with its binding roots, and the launcher.
        /// </summary>
        private void BuildUI()
        {

            var uiRoot = new GameObject("M3UI");
            // The binding root and the binding sit on the same object as M3UIController. Every
            // list and button path below starts at "M3UIView.".
            uiRoot.AddComponent<EasyBindingRoot>();
            uiRoot.AddComponent<EasyBinding>();
            UI = uiRoot.AddComponent<M3UIController>();
            // Each name gets a list bound to M3UIView.NAME. Render reads "Targets", and undo and
            // redo click rows of "TopItems".
            foreach (var list in new[] {"Targets", "TopItems", "UpItems", "BoardItems"})
            {
                ItemsList(uiRoot.transform, list);
            }
            foreach (var button in new[] {"PlusW", "MinusW", "PlusH", "MinusH", "Save", "Restart", "Exit", "ToggleSound"})
            {
                var go = new GameObject(button);
                go.transform.parent = uiRoot.transform;
                go.AddComponent<tk2dUIItem>();
                // Each button is a child named after itself and bound to "M3UIView.NAME". Click
                // finds it by that path, e.g. Click("M3UIView.Restart").
                go.AddComponent<tk2dOnClickBinding>().Path = "M3UIView." + button;
            }
            // Find("Save") succeeds because the loop above made a direct child with that name.
            uiRoot.transform.Find("Save").gameObject.AddComponent<tk2dVisibilityBinding>().Path = "M3UIView.IsSaveVisible";
            var sound = new GameObject("SoundText");
            sound.transform.parent = uiRoot.transform;
            sound.AddComponent<tk2dTextMesh>();
            // The sound label's text comes from its binding to M3UIView.SoundText.
            sound.AddComponent<tk2dTextBinding>().Path = "M3UIView.SoundText";

            Launcher = new GameObject("M3Launcher").AddComponent<M3Launcher>();
            // The launcher's references point at the objects made above, as a scene's serialized
            // fields would.
            Launcher.m3Core = Core;
            Launcher.boardUIItem = Board;
            Launcher.uiController = UI;
            Launcher.soundController = new GameObject("Sound").AddComponent<M3SoundController>();
            // The launcher gets an empty booster list rather than null.
            Launcher.Boosters = new string[0];
            Launcher.M3LineRoot = new GameObject("M3LineRoot");
            var lineUI = new GameObject("M3LineUI").AddComponent<M3LineUIController>();
            // M3LineRoot/M3LineUI holds a damage text and an enemy spot as children.
            lineUI.transform.parent = Launcher.M3LineRoot.transform;
            lineUI.DamageText = new GameObject("DamageText").AddComponent<tk2dTextMesh>();
            lineUI.DamageText.transform.parent = lineUI.transform;
            lineUI.EnemySpot = new GameObject("EnemySpot").transform;
            lineUI.EnemySpot.parent = lineUI.transform;
            Launcher.M3ClassicRoot = new GameObject("M3ClassicRoot");
            Launcher.M3LineEnemiesPanel = new GameObject("M3LineEnemiesPanel");
        }

        /// <summary>
        /// A blank token prefab of the class, with the children that token code looks up.
        /// </summary>
        private static GameObject TokenPrefab(Type type, string name)
        {
            // The prefab is named by the name argument, not by the class. This lets the goal
            // copies and hero bonuses take names of their own.
            var prefab = Engine.CreatePrefab(name);
            // The children that token code finds by index or name: a gun's first four show its
            // directions, a nut's "Nut" is its shell.
            foreach (var child in typeof(GunToken).IsAssignableFrom(type) ? new[] {"Direction0", "Direction1", "Direction2", "Direction3"}
                         : typeof(AbstractNutToken).IsAssignableFrom(type) ? new[] {"Nut"} : new string[0])
            {
                // Each listed name becomes a child of the prefab; for other classes the list is
                // empty and no child is made.
                Engine.CreatePrefab(child, prefab.transform);
            }
            // Builds the nesting prefab/Scaler/Sprite. The token's sprite field below points at
            // the inner Sprite's tk2dSprite.
            var sprite = Engine.CreatePrefab("Sprite", Engine.CreatePrefab("Scaler", prefab.transform).transform).AddComponent<tk2dSprite>();
            ((AbstractToken)prefab.AddComponent(type)).sprite = sprite;
            // Returns the GameObject; callers take the token through GetComponent.
            return prefab;
        }

        /// <summary>
        /// The token of the goal picture that PuzzleConsts (and GooCollectable) take from a node's Token.
        /// </summary>
        private static readonly Dictionary<Type, string> GoalTokens = new Dictionary<Type, string>
        {
            {typeof(NutMechanicNode), "NutToken"}, {typeof(ConeMechanicNode), "ConeToken"}, {typeof(EggMechanicNode), "EggToken"},
            {typeof(CountdownMechanicNode), "CountdownToken"}, {typeof(GooMechanicNode), "HoneyJarToken"}
        };

        /// <summary>
        /// A mechanic node, as the scene holds one under M3/MECHANICS. Its fields hold blank pieces:
        /// a sprite with the children the code looks up by name, a silent clip, or the token
        /// prefab that the field names.
        /// </summary>
        private static GameObject NodePrefab(Type type, M3Prefabs prefabs, List<Type> types)
        {
            var prefab = Engine.CreatePrefab(type.Name);
            // The node is added as the concrete class itself, so the field loop below sees that
            // class's fields.
            var node = prefab.AddComponent(type);
            // A line node also gets the five heroes, plus one enemy prefab for each concrete
            // EnemyController class, each with its parts filled.
            if (node is LineMechanicNode line)
            {
                line.Heroes = Heroes(prefabs);
                foreach (var enemyType in types.Where(t => typeof(EnemyController).IsAssignableFrom(t)))
                {
                    var enemy = (EnemyController)Engine.CreatePrefab(enemyType.Name).AddComponent(enemyType);
                    Parts(enemy, prefabs);
                    line.Enemies.Add(enemy);
                }
            }
            // Each public field is filled by type, and the first branch that matches wins.
            // Transform, Transform[], GameObject, Material and AudioClip fields get blank pieces.
            // Token fields get a token prefab. Fields of any other type are left alone.
            foreach (var field in type.GetFields())
            {
                // The Cell test comes before the TopCover test, so a TopCoverMechanicNode's Cell
                // still gets a CellController. A Transform[] field other than a cell node's
                // Boosters gets 16 pieces named field0 to field15. A field typed as a token
                // subclass takes the first prefab carrying that class, and First throws if none
                // does. A field typed exactly AbstractToken is looked up by the GoalTokens name
                // for this node, or else by the field name; if that lookup finds nothing, a
                // BlankToken is made.
                if (field.FieldType == typeof(Transform) && field.Name == "Cell")
                    field.SetValue(node, Piece(field.Name).gameObject.AddComponent<CellController>().transform);
                else if (field.FieldType == typeof(Transform) && type == typeof(TopCoverMechanicNode))
                    field.SetValue(node, Piece(field.Name).gameObject.AddComponent<TopCoverBehaviour>().transform);
                else if (field.FieldType == typeof(Transform))
                    field.SetValue(node, Piece(field.Name));
                else if (field.FieldType == typeof(Transform[]) && node is CellMechanicNode && field.Name == "Boosters")
                    // The boosters in the order of their keys: Bombs, Rainbow, RainbowBomb.
                    field.SetValue(node, new[] {"BombMatch4", "RainbowToken", "BombMatch5"}.Select(n => prefabs.GetTokenByName(n).transform).ToArray());
                else if (field.FieldType == typeof(Transform[]))
                    field.SetValue(node, Enumerable.Range(0, 16).Select(i => Piece(field.Name + i)).ToArray());
                else if (field.FieldType == typeof(GameObject))
                    field.SetValue(node, Icon(field.Name));
                else if (field.FieldType == typeof(Material))
                    field.SetValue(node, new Material());
                else if (field.FieldType == typeof(AudioClip))
                    field.SetValue(node, new AudioClip {name = field.Name});
                else if (typeof(AbstractToken).IsAssignableFrom(field.FieldType))
                    field.SetValue(node, field.FieldType != typeof(AbstractToken)
                        ? prefabs.Prefabs.Select(p => p.GetComponent(field.FieldType)).First(c => c != null)
                        : prefabs.GetTokenByName(GoalTokens.ContainsKey(type) ? GoalTokens[type] : field.Name) ?? BlankToken(field.Name, prefabs));
            }
            // Only the prefab is returned; BuildBoard places a copy of it in the scene.
            return prefab;
        }

        /// <summary>
        /// The first five heroes of GameBalance's arrivals, each of one colour with a line bomb of
        /// another kind, and a base attack of 10.
        /// </summary>
        private static List<HeroController> Heroes(M3Prefabs prefabs)
        {
            // One line bomb class per hero, by index: hero 0 gets HorLineBombToken and hero 4 gets
            // AreaLineBombToken.
            var bonuses = new[] {typeof(HorLineBombToken), typeof(VertLineBombToken), typeof(CrossLineBombToken), typeof(XLineBombToken), typeof(AreaLineBombToken)};
            // Take stops at the number of arrivals, so fewer than five arrivals give fewer heroes.
            // Each arrival's key is the hero's level and its value is the hero's name.
            return GameBalance.heroesArrival.Take(bonuses.Length).Select((arrival, i) =>
            {
                var hero = Engine.CreatePrefab(arrival.Value).AddComponent<HeroController>();
                hero.ArrivesAtLevel = arrival.Key;
                hero.Attack = 10;
                // The bonus prefab is named after the hero plus "Bonus" and is not added to
                // prefabs.Prefabs, so lookups by name do not find it.
                hero.Bonus = TokenPrefab(bonuses[i], arrival.Value + "Bonus").GetComponent<AbstractLineBonus>();
                Parts(hero.Bonus, prefabs);
                // The colour is i steps past Red in TokenColor: hero 0 is Red and hero 1 the next
                // value.
                hero.Bonus.SimplySetColor(TokenColor.Red + i);
                return hero;
            }).ToList();
        }

        /// <summary>
        /// The parts a token prefab holds, as children: a blank object, sprite, text or slider
        /// for each field of those kinds, and the prefab of a token class that a field names.
        /// </summary>
        private static void Parts(Component holder, M3Prefabs prefabs)
        {
            // Only fields that are still null, or are arrays, are visited; a field that is already
            // set and not an array is kept as it is.
            foreach (var field in holder.GetType().GetFields().Where(f => f.GetValue(holder) == null || f.FieldType.IsArray))
            {
                // For an array field the element type decides the branch, e.g. tk2dSprite[] is
                // treated as tk2dSprite.
                var type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
                // A single token field takes the first prefab carrying that class, or null if none
                // does. Unlike NodePrefab, FirstOrDefault does not throw here.
                if (typeof(AbstractToken).IsAssignableFrom(type) && !field.FieldType.IsArray)
                    field.SetValue(holder, prefabs.Prefabs.Select(p => p.GetComponent(type)).FirstOrDefault(c => c != null));
                else if (field.FieldType == typeof(AudioClip))
                    field.SetValue(holder, new AudioClip {name = field.Name});
                else if (field.FieldType == typeof(List<GameObject>))
                    field.SetValue(holder, Enumerable.Range(0, 6).Select(i => Child(holder, field.Name + i, typeof(Transform)).gameObject).ToList());
                else if (field.FieldType == typeof(List<Transform>))
                    field.SetValue(holder, Enumerable.Range(0, 6).Select(i => Child(holder, field.Name + i, typeof(Transform)).transform).ToList());
                else if (field.FieldType.IsArray && (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)) && ((object[])field.GetValue(holder) ?? new object[0]).All(i => i == null))
                {
                    // Arrays whose entries are all null are refilled with at least four children.
                    // An empty array gives name0 to name3, and an array of six nulls gives six
                    // children. An array with any entry already set is left as it is, and List
                    // fields always get six children.
                    var items = Array.CreateInstance(type, Math.Max(4, ((Array)field.GetValue(holder) ?? new object[0]).Length));
                    for (var i = 0; i < items.Length; i++)
                    {
                        var child = Child(holder, field.Name + i, type == typeof(GameObject) ? typeof(Transform) : type);
                        // GameObject elements are built as Transform children, and the child's
                        // gameObject is stored.
                        items.SetValue(type == typeof(GameObject) ? (object)child.gameObject : child, i);
                    }
                    field.SetValue(holder, items);
                }
                else if (!field.FieldType.IsArray && (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)))
                {
                    // A single GameObject field is also built through a Transform child, then
                    // stored as its gameObject.
                    var child = Child(holder, field.Name, type == typeof(GameObject) ? typeof(Transform) : type);
                    field.SetValue(holder, type == typeof(GameObject) ? (object)child.gameObject : child);
                    // A slider gets its own parts, filled by the same rules, as children of the
                    // slider.
                    if (child is SliderTk2D) Parts(child, prefabs);
                }
            }
        }

        private static Component Child(Component holder, string name, Type type)
        {
            var go = Engine.CreatePrefab(name, holder.transform);
            // Every child carries a tk2dSprite, whatever component the field wants.
            go.AddComponent<tk2dSprite>();
            // Transform and the sprite types already sit on the new object, so they are fetched.
            // Any other component is added; for tk2dBaseSprite the fetch returns the tk2dSprite
            // added just above.
            return type == typeof(Transform) || type == typeof(tk2dSprite) || type == typeof(tk2dBaseSprite) ? go.GetComponent(type) : go.AddComponent(type);
        }

        /// <summary>
        /// A prefab for a token class that is not in the build: a plain token under that name.
        /// </summary>
        private static AbstractToken BlankToken(string name, M3Prefabs prefabs)
        {
            var prefab = Engine.CreatePrefab(name);
            // Takes the class of the prefab named "EmptyToken" but gives the new object the
            // field's name. This only works when an EmptyToken prefab exists.
            return (AbstractToken)prefab.AddComponent(prefabs.GetTokenByName("EmptyToken").GetType());
        }

        /// <summary>
        /// A picture; the editor's setting icons carry the control that changes their setting, and
        /// the goal pictures the collectable of their goal.
        /// </summary>
        private static GameObject Icon(string name)
        {
            var icon = Piece(name).gameObject;
            // The three picture names at the end are goal pictures, each given its goal's
            // collectable class. The others are editor setting icons, each given the control for
            // its setting.
            var controls = new Dictionary<string, Type>
            {
                {"ColorsIcon", typeof(ColorsResponsiveUIElement)}, {"HeightIcon", typeof(HeightResponsiveUIElement)},
                {"WidthIcon", typeof(WidthResponsiveUIElement)}, {"MovesLeftIcon", typeof(MovesResponsiveUIElement)},
                {"Goo", typeof(GooCollectable)}, {"Ballons", typeof(BallonsCollectable)}, {"SmallIdol", typeof(IdolCollectable)}
            };
            // A name not in the table gives a plain piece with no extra component.
            if (controls.ContainsKey(name)) icon.AddComponent(controls[name]);
            return icon;
        }

        private static Transform Piece(string name)
        {
            // The piece carries both a sprite and a particle system, as does its Sprite child, so
            // code can use either one.
            var piece = Engine.CreatePrefab(name);
            piece.AddComponent<tk2dSprite>();
            piece.AddComponent<ParticleSystem>();
            var sprite = Engine.CreatePrefab("Sprite", piece.transform);
            sprite.AddComponent<tk2dSprite>();
            sprite.AddComponent<ParticleSystem>();
            foreach (var child in new[] {"Center", "Arrow", "Text", "Center/New/Divider", "Center/New/Shadow"})
            {
                var parent = piece.transform;
                // Each path is walked part by part, and an existing child is reused. "Center" is
                // made once, and "Center/New/Shadow" reuses the "New" that the Divider path made.
                foreach (var part in child.Split('/'))
                {
                    parent = parent.Find(part) ?? Engine.CreatePrefab(part, parent).transform;
                }
                // Only the last object of each path gets a sprite. "Center" has its own entry, but
                // the middle "New" gets none.
                parent.gameObject.AddComponent<tk2dSprite>();
            }
            // "Text" holds both a tk2d text mesh and a TextMeshPro, so either kind of lookup finds
            // one.
            piece.transform.Find("Text").gameObject.AddComponent<tk2dTextMesh>();
            piece.transform.Find("Text").gameObject.AddComponent<TMPro.TextMeshPro>();
            Engine.CreatePrefab("Blanket", piece.transform).AddComponent<SpriteRenderer>();
            return piece.transform;
        }

        /// <summary>
        /// A list bound to M3UIView.NAME: a row per item with its value or title, a selectable
        /// button with its highlight under "0,0", a tick and its picture.
        /// </summary>
        private static void ItemsList(Transform parent, string name)
        {
            var row = Engine.CreatePrefab(name + "Row");
            // The layout's bounds give each row its size: x from 0 to 5, y from -2 to 0.
            var layout = row.AddComponent<tk2dUILayout>();
            layout.bMin = new Vector3(0, -2, 0);
            layout.bMax = new Vector3(5, 0, 0);
            foreach (var text in new[] {"Value", "Title"})
            {
                var go = Engine.CreatePrefab(text, row.transform);
                go.AddComponent<tk2dTextMesh>();
                // The texts bind to "Value" and "Title", which are relative to the row's item and
                // do not start with "M3UIView.". Render reads the "Value" text of the goal rows.
                go.AddComponent<tk2dTextBinding>().Path = text;
            }
            var button = Engine.CreatePrefab("Button", row.transform);
            button.AddComponent<tk2dUIItem>();
            // Click finds this child by the name "Button" under the row and fires it; the click
            // runs the item's OnClick.
            button.AddComponent<tk2dOnClickBinding>().Path = "OnClick";
            button.AddComponent<SelectableUIItem>();
            Engine.CreatePrefab("0,0", button.transform).AddComponent<MeshRenderer>().enabled = false;
            // Render marks a goal as done by whether "Check" is active, and its visibility comes
            // from the item's IsChecked.
            Engine.CreatePrefab("Check", row.transform).AddComponent<tk2dVisibilityBinding>().Path = "IsChecked";
            Engine.CreatePrefab("Sprite", row.transform);

            var list = new GameObject(name);
            list.transform.parent = parent;
            var items = list.AddComponent<tk2dItemsBinding>();
            items.Path = "M3UIView." + name;
            // The row object made above serves as the item prefab; its layout is what the binding
            // copies for each item.
            items.PrefabItem = layout;
            items.ScrollableArea = list.AddComponent<tk2dUIScrollableArea>();
        }

        public string Run(string[] words)
        {
            // With no puzzle loaded the board has no cells: its commands show the empty board.
            if (Core.map == null && new[] {"swap", "drag", "tap", "double", "auto", "lesson"}.Contains(words[0])) return Render();
            // Commands in Program skips blank lines, so words always holds at least one word. Cell
            // coordinates are given as x y pairs after the command.
            switch (words[0])
            {
                case "show":
                    return Render();
                case "swap":
                    // "swap x1 y1 x2 y2" presses the first cell and releases on the second.
                    Press(Point(words, 1));
                    Release(Point(words, 3));
                    return Settle();
                case "drag":
                    Press(Point(words, 1));
                    // The middle pairs are the path. For "drag 0 0 1 0 2 0 3 0", the loop moves
                    // over (1,0) at i=3 and (2,0) at i=5 and stops at i=7, since 7+3 is not below
                    // 9. The release then lands on the last pair, (3,0).
                    for (var i = 3; i + 3 < words.Length; i += 2)
                    {
                        // The cell's grid position on the board is turned into a world point, and
                        // one frame runs at each path step.
                        Engine.MousePosition = Core.transform.TransformPoint(Core.map[Point(words, i)]);
                        Engine.Frame();
                    }
                    Release(Point(words, words.Length - 2));
                    return Settle();
                case "tap":
                    Press(Point(words, 1));
                    // A tap presses and releases on the same cell, one frame each.
                    Release(Point(words, 1));
                    return Settle();
                case "double":
                    Press(Point(words, 1));
                    Release(Point(words, 1));
                    Press(Point(words, 1));
                    Release(Point(words, 1));
                    return Settle();
                case "auto":
                    // Makes up to N moves and stops early once the puzzle is complete or failed.
                    // Each move settles, but only the final board is returned.
                    for (var i = int.Parse(words[1]); i > 0 && !Core.PuzzleValues.IsCompleteOrFailed; i--)
                    {
                        Core.Control.NextMove();
                        Settle();
                    }
                    return Render();
                case "tool":
                    // With no name, null is passed to the tool selection.
                    Core.EditorUtils.SelectTool(words.Length > 1 ? words[1] : null);
                    return "tool: " + Core.EditorUtils.Tool + "\n";
                case "key":
                    // A third word "shift" holds LeftShift, any other third word holds
                    // LeftControl, and no third word holds nothing; e.g. "key Z ctrl" gives
                    // LeftControl with Z.
                    var modifier = words.Length > 2 ? (words[2] == "shift" ? KeyCode.LeftShift : KeyCode.LeftControl) : KeyCode.None;
                    if (modifier != KeyCode.None) Engine.HoldKey(modifier);
                    // The key is parsed by KeyCode's member name, case-sensitive. An unknown name
                    // throws, and Commands reports the error.
                    Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                    Engine.Frame();
                    if (modifier != KeyCode.None) Engine.ReleaseKey(modifier);
                    return Settle();
                case "wheel":
                    // Shift is held for the one frame in which the wheel turns, then released.
                    Engine.HoldKey(KeyCode.LeftShift);
                    Engine.ScrollMouse(float.Parse(words[1]));
                    Engine.Frame();
                    Engine.ReleaseKey(KeyCode.LeftShift);
                    return Settle();
                case "click":
                    // "click PATH [ROW]" clicks a bound button, or the row of a bound list at that
                    // index, defaulting to row 0.
                    Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
                    return Settle();
                case "lesson":
                    // The caller's part: new NAME(new TutorialController()).StartStep1().
                    Lesson = new TutorialController();
                    // The lesson class is looked up by name in TutorialController's namespace and
                    // assembly and built with Lesson as its one argument. An unknown name makes
                    // GetType return null and the call throws.
                    var lesson = Activator.CreateInstance(typeof(TutorialController).Assembly.GetType(typeof(TutorialController).Namespace + "." + words[1]), Lesson);
                    lesson.GetType().GetMethod("StartStep1").Invoke(lesson, null);
                    return Settle();
                case "undo":
                case "redo":
                    // Undo and redo are rows 0 and 1 of the TopItems list.
                    Click("M3UIView.TopItems", words[0] == "undo" ? 0 : 1);
                    return Settle();
                default:
                    return "unknown command: " + words[0] + "\n";
            }
        }

        /// <summary>
        /// Clicks the button bound to the path, or the button of the row at that index of the
        /// list bound to it.
        /// </summary>
        public void Click(string path, int index = 0)
        {
            // Lists are searched first, inactive ones included, so a path that names a list uses
            // the row index.
            var list = UI.GetComponentsInChildren<tk2dItemsBinding>(true).FirstOrDefault(l => l.Path == path);
            // The row is the list's child at that index, inactive rows included. For a button
            // path, First throws when nothing is bound to it.
            var button = list != null
                ? list.transform.GetChild(index).Find("Button")
                : UI.GetComponentsInChildren<tk2dOnClickBinding>(true).First(b => b.Path == path).transform;
            button.GetComponent<tk2dUIItem>().SimulateClick();
            // One frame runs after the click; callers then settle.
            Engine.Frame();
        }

        private static RectPoint Point(string[] words, int at)
        {
            // Reads the word at the index as x and the next word as y; "tap 2 3" with at=1 gives
            // (2,3). A missing word or a word that is not a number throws.
            return new RectPoint(int.Parse(words[at]), int.Parse(words[at + 1]));
        }

        /// <summary>
        /// A finger on the board over the cell, as Input.mousePosition gives it.
        /// </summary>
        public void Press(RectPoint p)
        {
            // The cell's grid position is turned into a world point through the core's transform,
            // and the mouse is put there before the down event.
            Engine.MousePosition = Core.transform.TransformPoint(Core.map[p]);
            Board.SimulateDown();
            Engine.Frame();
        }

        public void Release(RectPoint p)
        {
            // Same placement as Press, followed by the release event and one frame.
            Engine.MousePosition = Core.transform.TransformPoint(Core.map[p]);
            Board.SimulateRelease();
            Engine.Frame();
        }

        /// <summary>
        /// Runs frames until nothing has moved for ten frames (a minute at most), then prints.
        /// </summary>
        public string Settle()
        {
            // The still counter resets on every busy frame, so ten idle frames in a row are
            // needed. If the board is busy for frames 0 to 4, the count reaches 10 at frame 14,
            // after 15 frames. The loop stops at 3600 frames regardless.
            for (int frame = 0, still = 0; still < 10 && frame < 3600; frame++)
            {
                Engine.Frame();
                still = Core.IsBusy ? 0 : still + 1;
            }
            return Render();
        }

        /// <summary>
        /// The board from the top row down: each cell's token class and colour with its covers,
        /// "--" for a hole and "##" for a hidden cell; then the moves and the bound goal list.
        /// </summary>
        public virtual string Render()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Puzzle: " + UI.LevelText);
            sb.Append(Rows());
            // The state is added only when it is non-null.
            sb.AppendLine("Moves: " + UI.CurrentStep + "/" + UI.MaxSteps + (UI.State == null ? "" : " " + UI.State));
            // Only line control adds the hero and enemy lines.
            if (Core.Control is LineControl line)
            {
                sb.AppendLine("Heroes: " + string.Join(", ", line.Heroes.Select(h => h.name + " " + h.Bonus.Color + " attack " + h.GetAttack())));
                sb.AppendLine("Enemies: " + string.Join(", ", line.Enemies.Select(e => e.GetType().Name + " " + e.Health + "/" + e.MaxHealth)));
            }
            if (Lesson != null && Lesson.Instructor != null)
            {
                sb.AppendLine("Lesson: " + Lesson.Instructor.TextMesh.text);
                // The allowed cells are listed only while allowChecks is off, as "x y" pairs.
                if (!Core.allowChecks) sb.AppendLine("Allowed: " + string.Join(", ", Core.AllowedPoints.Select(p => p.X + " " + p.Y)));
            }
            var list = UI.transform.Find("Targets");
            // Only active rows count, in child order. They are paired with Core.targets by index,
            // up to the shorter of the two lists.
            var rows = Enumerable.Range(0, list.childCount).Select(list.GetChild).Where(r => r.gameObject.activeSelf).ToList();
            for (var i = 0; i < rows.Count && i < Core.targets.Count; i++)
            {
                // A goal is marked done when its row's Check child is active.
                var done = rows[i].Find("Check").gameObject.activeSelf ? " done" : "";
                sb.AppendLine("Target: " + Core.targets[i].Type + " " + Core.targets[i].tokenColor + " " + rows[i].Find("Value").GetComponent<tk2dTextMesh>().text + done);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The board's rows from the top down.
        /// </summary>
        public string Rows()
        {
            var sb = new StringBuilder();
            // Prints from y = height-1 down to 0 and x from 0 up, so a board two rows high prints
            // row 1 first.
            for (var y = Core.height - 1; y >= 0; y--)
            {
                var cells = Enumerable.Range(0, Core.width).Select(x => CellText(new RectPoint(x, y)));
                sb.AppendLine(string.Join(" ", cells));
            }
            return sb.ToString();
        }

        private string CellText(RectPoint p)
        {
            CellController cell;
            // A point with no cell in Core.Cells is a hole, "--".
            if (!Core.Cells.TryGetValue(p, out cell)) return "--";
            if (!cell.IsVisible) return "##";
            var token = cell.Token;
            // Every "Token" in the class name is removed. A token of class FooToken coloured Blue
            // shows as "Foo:Blue", and an empty cell shows "empty".
            var text = token == null ? "empty" : token.GetType().Name.Replace("Token", "") + ":" + token.Color;
            if (token is AbstractLineBonus bonus) text += "L" + bonus.Level;
            if (token != null)
            {
                // Token covers are listed only when there is a token and the count is positive;
                // Ice 2 adds "+Ice2".
                foreach (var key in new[] {"Ice", "Snow", "Fixator", "Crate", "Dirt"})
                {
                    if (token[key] > 0) text += "+" + key + token[key];
                }
            }
            // Cell layers are listed even on an empty cell, with "Cell" cut from the key; TileCell
            // 1 adds "/Tile1".
            foreach (var key in new[] {"TileCell", "Carpet", "PathCell", "CoverCell", "TreasureCell", "Generator", "TeleportEntry", "TeleportExit", "TopCoverCell", "ArrowCell"})
            {
                if (cell[key] > 0) text += "/" + key.Replace("Cell", "") + cell[key];
            }
            var dividers = cell.GetMechanic<CellDividersMechanic>();
            // Border indexes are joined with no separator: indexes 0 and 2 add "/Divider02".
            if (dividers != null && dividers.BorderIndexes.Count > 0) text += "/Divider" + string.Join("", dividers.BorderIndexes);
            return text;
        }
    }
}
