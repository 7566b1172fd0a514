/*
 * Boots a standalone match-3 scene. Start reads optional settings from a JSON file into the core,
 * then wires the core to its booster names, board input item, UI and sound. It then picks line or
 * classic control, toggles the matching scene roots and loads the configured puzzle. Settings must
 * load first because they set the puzzle name used at the end. Back clears the core and hides the
 * board and UI, showing the levels view if one is assigned.
 */
using MeldeFen.Match3.Code;
using MeldeFen.Match3.Code.Control;
using MeldeFen.Match3.Code.Mock;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Code.Standalone;
using MeldeFen.TK2DEasyBinding.MonoView;
using Gamelogic.Extensions;
using Assets.MeldeFen.Match3;
using Assets.Scripts.View;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.EventSystems;
using Assets.MeldeFen.Common.Utils;

public class M3Launcher : Singleton<M3Launcher>
{
    public M3Core m3Core;

    public tk2dUIItem boardUIItem;

    public M3UIController uiController;

    public M3SoundController soundController;

    public GameObject levelsViewHandler;

    public string[] Boosters;

    public bool IsLine;

    public string TestHero;
    public int TestLevel;

    public GameObject M3LineRoot;
    public GameObject M3ClassicRoot;

    public GameObject M3LineEnemiesPanel;

    void Start ()
	{
	    print("M3Launcher Start");
        LoadStandaloneSettings();
        m3Core.Wire(Boosters, boardUIItem, uiController, new TargetWrappedItems(), soundController);
        SetUpControl();

        M3LineRoot.SetActive(IsLine);
        M3ClassicRoot.gameObject.SetActive(!IsLine);
        M3LineEnemiesPanel.SetActive(IsLine);

        m3Core.EditorUtils.LoadPuzzle(m3Core.puzzleName);
    }
    
    public void SetUpControl()
    {
        // Line mode reuses the shared LineControl instance and passes it TestLevel, while classic
        // mode builds a new ClassicM3Control bound to this core.
        m3Core.Control = IsLine ? (IControl) LineControl.Instance : new ClassicM3Control(m3Core);
        if (IsLine) LineControl.Instance.Level = TestLevel;
    }

    public void LoadStandaloneSettings()
    {
        var result = FileUtils_M3Core.LoadAndDeserialize<StandaloneSettings>("standalone-settings.json");
        // A null result leaves the core's existing values unchanged.
        if (result == null) return;

        m3Core.puzzleName = result.PuzzleName;
        m3Core.StandaloneSettings = result;
        m3Core.loadColors = result.LoadColors;
        m3Core.showLocks = result.ShowLocks;

        if (result.HideEditorHelpers == false)
        {
            m3Core.TechUtils = new EditorUITechUtils();
        }
    }
    

    [UsedImplicitly]
    public void Back()
    {
        m3Core.Clear();
        m3Core.gameObject.SetActive(false);
        uiController.gameObject.SetActive(false);
        if (levelsViewHandler != null) levelsViewHandler.SetActive(true);
    }
}
