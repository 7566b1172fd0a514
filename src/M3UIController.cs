/*
 * Implements IM3UIController for the standalone scene as a singleton. Gameplay calls store the
 * level text, steps and end state in public fields, play sounds through the attached AudioSource,
 * and pass targets to M3Core's UITargets. Start wires the editor buttons through EasyBinding to
 * the size changers and to the editor's save, restart, undo and redo. Each Change method writes a
 * clamped value into M3Core and then calls OnChange. OnChange rebuilds the board on a size change,
 * refreshes the settings items and offers Save. OnLoad refreshes the same items, clears the
 * command history and hides Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.TK2DEasyBinding.Bindings;
using Assets.TK2DEasyBinding.Core;
using MeldeFen.Match3.Code;
using Gamelogic.Extensions;
using Gamelogic.Grids;
using MeldeFen.Match3;
using MeldeFen.Match3.Code.Mock;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

/// <summary>
/// The standalone match-3 player and editor UI: level text, steps, targets, end state, sounds and
/// the editor's board and target settings.
/// </summary>
public class M3UIController : Singleton<M3UIController>, IM3UIController
{
    /// <summary>
    /// Upper bound used by ChangeColors: at 5 colours, ChangeColors(3) gives 6, and at 1 colour,
    /// ChangeColors(-1) stays at 1.
    /// </summary>
    private const int MaxColors = 6;

    /// <summary>
    /// Tooltip texts by mechanic name.
    /// </summary>
    public static readonly Dictionary<string, string> rusTexts = new Dictionary<string, string>();

    /// <summary>
    /// Created in Start and hidden there right away.
    /// </summary>
    public tk2dItemBinding undo;
    public tk2dItemBinding redo;

    public SelectableUIItem SelectedUIItem;

    public string LevelText;
    public int CurrentStep;
    public int MaxSteps;
    public string State;

    /// <summary>
    /// Base pitch set by ChangePitch; PlayOneShot adds its own pitchChange on top, so after
    /// ChangePitch(0.2) a shot with pitchChange 0.1 plays at 1.3.
    /// </summary>
    private float _pitch = 1f;
    private bool _soundOff;

    /// <summary>
    /// Kept as fields so that OnChange and OnLoad push new values into the same list items.
    /// </summary>
    private readonly ResponsiveMovesWrappedItem _moves = new ResponsiveMovesWrappedItem();
    private readonly ResponsiveColorsWrappedItem _colors = new ResponsiveColorsWrappedItem();
    private readonly ResponsiveWidthWrappedItem _width = new ResponsiveWidthWrappedItem();
    private readonly ResponsiveHeightWrappedItem _height = new ResponsiveHeightWrappedItem();

    /// <summary>
    /// The editor's controls: undo and redo in the top items, the board and level settings as
    /// lists, and the buttons of M3UIView.
    /// </summary>
    private void Start()
    {
        var binding = EasyBinding.Instance;
        // Inserted at index 0 and 1 of the top items, so Undo comes before Redo. The lambdas read
        // Editor when clicked, so they use whatever EditorUtils M3Core holds at that moment.
        undo = binding.InsertItem(() => M3UIView.TopItems, 0, new M3UIButtonViewItem {Title = "Undo", OnClick = () => Editor.Commands.Undo()});
        redo = binding.InsertItem(() => M3UIView.TopItems, 1, new M3UIButtonViewItem {Title = "Redo", OnClick = () => Editor.Commands.Redo()});
        undo.GameObject.gameObject.SetActive(false);
        redo.GameObject.gameObject.SetActive(false);
        binding.SetOnClick(() => M3UIView.PlusW, () => ChangeW(1));
        binding.SetOnClick(() => M3UIView.MinusW, () => ChangeW(-1));
        binding.SetOnClick(() => M3UIView.PlusH, () => ChangeH(1));
        binding.SetOnClick(() => M3UIView.MinusH, () => ChangeH(-1));
        // Save hides its own button after saving; the next OnChange shows it again.
        binding.SetOnClick(() => M3UIView.Save, () =>
        {
            Editor.SavePuzzle();
            binding.SetVisible(() => M3UIView.IsSaveVisible, false);
        });
        // Restart reloads by the puzzle name M3Core holds at click time.
        binding.SetOnClick(() => M3UIView.Restart, () => Editor.LoadPuzzle(Singleton<M3Core>.Instance.puzzleName));
        binding.SetOnClick(() => M3UIView.Exit, () => Singleton<M3Launcher>.Instance.Back());
        binding.SetOnClick(() => M3UIView.ToggleSound, ToggleSound);
        binding.SetText(() => M3UIView.SoundText, "Sound on");
        // Hidden at start, so Save is first offered after an edit.
        binding.SetVisible(() => M3UIView.IsSaveVisible, false);
    }

    private static M3EditorUtils Editor
    {
        // Read from the M3Core singleton on each use rather than cached.
        get { return Singleton<M3Core>.Instance.EditorUtils; }
    }

    private void ToggleSound()
    {
        _soundOff = !_soundOff;
        // The mute is applied only when this GameObject has an AudioSource, but the flag and the
        // label flip either way.
        var source = GetComponent<AudioSource>();
        if (source != null) source.mute = _soundOff;
        EasyBinding.Instance.SetText(() => M3UIView.SoundText, _soundOff ? "Sound off" : "Sound on");
    }

    /// <summary>
    /// Puts a copy of prefab, scaled by scale, into go's "Sprite" child (or into go when it has
    /// none); a previous picture in the "Sprite" child is removed.
    /// </summary>
    public static void SetPrettyPicture(GameObject go, GameObject prefab, float scale)
    {
        if (go == null || prefab == null)
            return;

        var holder = go.transform.Find("Sprite");
        // Only the "Sprite" child is emptied; when go itself is the holder, its existing children
        // stay.
        if (holder != null)
            holder.DestroyChildren();
        else
            holder = go.transform;

        var picture = Instantiate(prefab, holder);
        picture.transform.ResetLocalPosition();
        // Multiplies the prefab's own scale, so a prefab at scale 2 with scale 0.5 ends at 1.
        picture.transform.localScale = prefab.transform.localScale * scale;
    }

    public void SetLevelText(string puzzleName)
    {
        LevelText = puzzleName;
    }

    public void SetRainbowValue(int currentRainbowValue, int maxRainbowValue)
    {
    }

    public void SetSteps(int currentStep, int maxSteps)
    {
        CurrentStep = currentStep;
        MaxSteps = maxSteps;
    }

    public void SetTargetText(List<PuzzleTargetInst> targets, MeldeFen.Match3.Code.Puzzle.PuzzleValues values)
    {
        // The targets list is handed to M3Core's UITargets when one is set.
        var items = Singleton<M3Core>.Instance.UITargets;
        if (items != null)
            items.UpdateItems(targets);
    }

    public void UpdateColorsText()
    {
    }

    public void UpdateColorBonusText()
    {
    }

    /// <summary>
    /// After an edit: a board of a new size is built again, the settings lists and the goals show
    /// the new values, and Save is offered.
    /// </summary>
    public void OnChange()
    {
        var core = Singleton<M3Core>.Instance;
        // Rebuilds only when a puzzle is loaded and M3Core's size differs from it. For example,
        // ChangeW(1) on a 7-wide puzzle sets width to 8, which triggers a rebuild.
        if (core.Puzzle != null && (core.width != core.Puzzle.width || core.height != core.Puzzle.height))
        {
            core.EditorUtils.Rebuild();
        }
        // Keeps the current step but takes maxSteps from M3Core, because ChangeSteps writes only
        // there.
        SetSteps(CurrentStep, core.maxSteps);
        core.UpdateTargetsView();
        _moves.UpdateValue(core.maxSteps.ToString());
        _colors.UpdateValue(core.colors.ToString());
        // The width and height items take no value, unlike the moves and colours items.
        _width.UpdateValue();
        _height.UpdateValue();
        EasyBinding.Instance.SetVisible(() => M3UIView.IsSaveVisible, true);
    }

    public void OnBack()
    {
    }

    /// <summary>
    /// A loaded puzzle shows its settings; there is nothing to save or undo yet.
    /// </summary>
    public void OnLoad()
    {
        var core = Singleton<M3Core>.Instance;
        _moves.UpdateValue(core.maxSteps.ToString());
        _colors.UpdateValue(core.colors.ToString());
        _width.UpdateValue();
        _height.UpdateValue();
        // Empties the command history, so undo cannot step back past the loaded state.
        core.EditorUtils.Commands.Clear();
        EasyBinding.Instance.SetVisible(() => M3UIView.IsSaveVisible, false);
    }

    public void Clear()
    {
        LevelText = null;
        CurrentStep = 0;
        MaxSteps = 0;
        State = null;
        var items = Singleton<M3Core>.Instance.UITargets;
        if (items != null)
            items.Clear();
    }

    public void OnWin()
    {
        // The outcome is only recorded in State and logged; no view reacts here.
        State = "Win";
        Debug.Log("M3UIController: win");
    }

    public void OnOutOfMoves()
    {
        State = "OutOfMoves";
        Debug.Log("M3UIController: out of moves");
    }

    public bool IsPopViewOpen
    {
        get { return false; }
    }

    public void OpenPopView()
    {
    }

    public void OnPopComplete()
    {
    }

    /// <summary>
    /// Calls back at once, so the control's pickaxe pop runs with no animation in between.
    /// </summary>
    public void PopByPickaxe(RectPoint point, Action callback)
    {
        if (callback != null)
            callback();
    }

    public void OnPrepareToKillTwins()
    {
    }

    public void UpdateTimeView()
    {
    }

    public void UpdateMechanicsView()
    {
    }

    public void HideNextButton()
    {
    }

    public void PlayOneShot(AudioClip clip, float scale = 1f, float pitchChange = 0)
    {
        var source = GetComponent<AudioSource>();
        if (source == null)
            return;

        // The pitch is set on the shared source and keeps that value after the shot.
        source.pitch = _pitch + pitchChange;
        source.PlayOneShot(clip, scale);
    }

    public void ChangePitch(float pitchChange)
    {
        // Pitch is set from 1, not added up: two calls of ChangePitch(0.1) leave 1.1.
        _pitch = 1f + pitchChange;
        var source = GetComponent<AudioSource>();
        if (source != null)
            source.pitch = _pitch;
    }

    public void ResetPitch()
    {
        // Returns the pitch to 1.
        ChangePitch(0);
    }

    public void OnButterflyGone()
    {
    }

    public void OnBombsReady()
    {
    }

    public void OnBombsBlow()
    {
        State = "BombsBlow";
        Debug.Log("M3UIController: bombs blow");
    }

    public Transform GetRainbowUIItem()
    {
        // Both fly targets resolve to this controller's transform.
        return transform;
    }

    public Transform GetStepsTarget()
    {
        return transform;
    }

    public void ChangeColors(int value)
    {
        var core = Singleton<M3Core>.Instance;
        // Keeps colors within 1 to MaxColors before M3Core is told of the change.
        core.colors = Mathf.Clamp(core.colors + value, 1, MaxColors);
        core.OnChangedNumbersOfColorsInEditor();
        OnChange();
    }

    public void ChangeH(int value)
    {
        var core = Singleton<M3Core>.Instance;
        // Height never drops below 1. ChangeH(-1) at height 1 leaves 1 but still calls OnChange,
        // which shows Save.
        core.height = Mathf.Max(1, core.height + value);
        OnChange();
    }

    public void ChangeW(int value)
    {
        var core = Singleton<M3Core>.Instance;
        core.width = Mathf.Max(1, core.width + value);
        OnChange();
    }

    public void ChangeSteps(int value)
    {
        var core = Singleton<M3Core>.Instance;
        // The move limit floors at 0.
        core.maxSteps = Mathf.Max(0, core.maxSteps + value);
        OnChange();
    }

    /// <summary>
    /// Changes by value the amount of the target that the collectable counts toward.
    /// </summary>
    public void ChangeCollectableValue(ICollectableMechanic collectable, int value)
    {
        // Uses the first target whose Type matches the collectable. With no match, nothing changes
        // and OnChange is not called.
        var target = Singleton<M3Core>.Instance.targets.FirstOrDefault(t => t.Type == collectable.PuzzleTargetType);
        if (target == null)
            return;

        // The amount never goes below 0: an amount of 2 changed by -5 becomes 0.
        target.amount = Mathf.Max(0, target.amount + value);
        OnChange();
    }
}
