/*
 * Base component for a match-3 board piece: it holds the piece's grid point, its board, an ordered
 * list of cover mechanics and a dictionary of pooled visual parts. Init calls Clear, which kills
 * running tweens, rebuilds the mechanics from CreateMechanics and despawns every part, so a pooled
 * piece starts fresh. LoadArgs and GetArgs move mechanic levels to and from JSON args. The
 * interaction flags are derived from mechanic levels and the IsMoving lock. Pop builds a DOTween
 * sequence that peels a mechanic layer, notifies the cell, plays the shrink tween and removes the
 * piece, keeping the moving mark until its last pending pop ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code;
using MeldeFen.Match3.Code.Mechanic;
using MeldeFen.Match3.Code.Mechanic.IntMechanic;
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Pool;
using MeldeFen.Match3.Token;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Grids;
using UnityEngine;

namespace MeldeFen.Match3.Code.Token
{
	public class AbstractToken : MonoBehaviour
	{
		/// <summary>
		/// Grid coordinate on the board; Unity's serializer does not save it, so the code that
		/// places the token sets it.
		/// </summary>
		[NonSerialized]
		public RectPoint point;

		/// <summary>
		/// Set by the first Init call; most members read it directly rather than through Core, so
		/// they need Init to have run.
		/// </summary>
		[NonSerialized]
		public M3Core m3Core;

		/// <summary>
		/// Main sprite: Clear resets its alpha to 1 and the pop tween fades it to 0.
		/// </summary>
		public tk2dBaseSprite sprite;

		/// <summary>
		/// Saved by Pop so subclasses can read how the current pop started.
		/// </summary>
		protected M3Core.PopContext popContext;

		public event Action OnRemovedFromModelEvent;
		public event Action OnAddedToModelEvent;
		public event Action OnRemovedByPopEvent;
		public event Action UpdateForToolbarTileViewEvent;
		public event Action<bool, bool, RectPoint[]> VisualPositionChangedEvent;

		private Sequence cantGoSeq = null;

		private Sequence selectionSeq = null;
		private Sequence _jumpSeq = null;
		private Sequence _popSeq = null;
		/// <summary>
		/// Counts Pop calls whose sequence has not reached its final callback; Clear resets it to
		/// 0.
		/// </summary>
		private int _pendingPops;
		public int id = 0;

		private bool isBombLocked = false;
		private bool isMoving = false;
		private bool isSelected = false;

		/// <summary>
		/// Order South, East, North, West, used by GetNeighbourResults; GetM3Neighbours uses its
		/// own order.
		/// </summary>
		public static readonly RectPoint[] directions = new RectPoint[] {RectPoint.South, RectPoint.East, RectPoint.North, RectPoint.West};

		/// <summary>
		/// Visual parts keyed by name, such as "bombLock", "movingLock", or a key plus index from
		/// UpdateSeparatePartsView.
		/// </summary>
		public readonly Dictionary<string, Transform> parts = new Dictionary<string, Transform>();

		/// <summary>
		/// List order is the order PopMechanics asks mechanics to take a pop; Clear refills it from
		/// CreateMechanics.
		/// </summary>
		private readonly List<IMechanic> mechanics = new List<IMechanic>();
		public List<string> Journal = new List<string>();

		public RectPoint Point
		{
			get { return point; }
			set { point = value; }
		}

		/// <summary>
		/// The board the token stands on, or the scene's board for a token not yet put on one.
		/// </summary>
		public M3Core Core
		{
			get { return m3Core ?? Singleton<M3Core>.Instance; }
		}

		public M3Core.PopContext PopContext
		{
			get { return popContext; }
		}

		/// <summary>
		/// The level of the token mechanic with this key; 0 when the token has no such mechanic.
		/// </summary>
		public int this[string key]
		{
			get
			{
				var mechanic = GetMechanic(key) as AbstractIntMechanic;
				return mechanic == null ? 0 : mechanic.IntValue;
			}
			// The setter needs a mechanic with this key that is an AbstractIntMechanic; otherwise
			// the cast or the member access throws.
			set { ((AbstractIntMechanic)GetMechanic(key)).IntValue = value; }
		}

		public IMechanic GetMechanic(string key)
		{
			// Linear search in list order, so with duplicate keys the first mechanic wins; null
			// when none matches.
			return mechanics.FirstOrDefault(m => m.MechanicKey == key);
		}

		public T GetMechanic<T>(string key) where T : class, IMechanic
		{
			return GetMechanic(key) as T;
		}

		public T GetMechanic<T>() where T : class, IMechanic
		{
			return mechanics.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// True when this token, or a mechanic of it that is on, counts toward a goal of this type.
		/// </summary>
		public bool IsCollectable(PuzzleTargetType type)
		{
			var self = this as ICollectableMechanic;
			// The && binds tighter than ||: the token counts either through its own
			// ICollectableMechanic type matching, or through any int mechanic that collects the
			// type.
			return self != null && self.PuzzleTargetType == type
				|| mechanics.OfType<AbstractIntMechanic>().Any(m => m.Collects(type));
		}

		public bool ContainsMechanic(string key)
		{
			return GetMechanic(key) != null;
		}

		/// <summary>
		/// The editor put this token on the board: the mechanics it has (not those at level 0) set up
		/// what the level needs.
		/// </summary>
		public virtual void RunOnEditorInsert()
		{
			// Mechanics that are not int mechanics always run; int mechanics run only at level 1
			// or more.
			foreach (var mechanic in mechanics.OfType<AbstractMechanic>().Where(m => !(m is AbstractIntMechanic i) || i.IntValue > 0))
			{
				mechanic.RunOnEditorInsert();
			}
		}

		/// <summary>
		/// The swaps of this token with each neighbour that could move.
		/// </summary>
		public IEnumerable<M3Scanner.ScannerResult> GetNeighbourResults()
		{
			// Only the neighbour is checked: it must exist and be interactive and not moving. This
			// token's own state is not tested, and each result pairs this point with the
			// direction.
			return directions.Where(d => m3Core.tokens.ContainsKey(point + d) && m3Core.tokens[point + d].IsInteractiveAndFree)
				.Select(d => new M3Scanner.ScannerResult {one = point, direction = d});
		}

		public virtual void OnLostSelection()
		{
		}

		/// <summary>
		/// A token that generators make updates how often they make it, as the board's count of it
		/// changed.
		/// </summary>
		protected void InitWithFrequencySetting()
		{
			M3Gravity.UpdateWeightOf(GetType().Name);
		}

		/// <summary>
		/// The cover mechanics every token carries.
		/// </summary>
		protected virtual IEnumerable<IMechanic> CreateMechanics()
		{
			// Yield order sets pop order: with a crate and ice both on, the crate mechanic is
			// offered the pop before ice.
			yield return new CrateIntMechanic(this);
			yield return new IceIntMechanic(this);
			yield return new SnowIntMechanic(this);
			yield return new FixatorIntMechanic(this);
			yield return new DirtIntMechanic(this);
		}

		public void OnAddedToModel()
		{
			if (OnAddedToModelEvent != null) OnAddedToModelEvent();
		}

		public void OnRemovedFromModel()
		{
			// Listeners hear of the removal before the subclass OnRemove hook runs.
			if (OnRemovedFromModelEvent != null) OnRemovedFromModelEvent();
			OnRemove();
		}

		protected virtual void OnRemove()
		{
		}

		public void OnVisualPositionChangedEvent(bool isUpdateSelf, bool isUpdateAround, RectPoint[] points = null)
		{
			if (VisualPositionChangedEvent != null) VisualPositionChangedEvent(isUpdateSelf, isUpdateAround, points);
		}

		public virtual TokenColor Color
		{
			get { return TokenColor.None; }
			set
			{
			}
		}

		public bool IsSelected
		{
			set
			{
				isSelected = value;
				// A point with no cell entry still gets the tween change, just no cell highlight.
				if (m3Core.Cells.ContainsKey(point))
				{
					m3Core.Cells[point].IsInGameSelected = value;
				}
				// OnLostSelection fires on every false assignment, even when the token was not
				// selected, as Clear and Pop do.
				if (isSelected)
				{
					StartSelectionTween();
				}
				else
				{
					StopSelectionTween();
					OnLostSelection();
				}
			}
		}

		/// <summary>
		/// Kills running tweens, clears every mechanic and despawns all parts at once.
		/// </summary>
		public virtual void Clear()
		{
			// Killing _popSeq runs its OnKill, which sends the transform back to the pool when
			// that pop was creating a bomb.
			if (_jumpSeq != null)
				_jumpSeq.Kill();
			if (_popSeq != null)
				_popSeq.Kill();

			IsSelected = false;
			_pendingPops = 0;
			m3Core.ClearMovingMark(this, "Clear");
			// Through the setter, this also removes the "bombLock" part.
			this.IsBombLocked = false;

			foreach (var mechanic in mechanics)
			{
				mechanic.Clear();
			}
			mechanics.Clear();
			// Fresh mechanics start at their default levels, and subclasses may add their own
			// through the override.
			mechanics.AddRange(CreateMechanics());

			// Parts are despawned during enumeration and the dictionary emptied afterwards, since
			// removing entries inside the loop would break the enumerator.
			var enumerator = parts.GetEnumerator();
			while (enumerator.MoveNext())
			{
				DespawnPartNow(enumerator.Current.Value);
			}

			this.parts.Clear();

			FxUtils.SetAlpha(sprite, 1);
		}

		public int IceLevel
		{
			get { return this["Ice"]; }
			set { this["Ice"] = value; }
		}

		public int SnowLevel
		{
			get { return this["Snow"]; }
			set { this["Snow"] = value; }
		}

		public void UpdateSeparatePartsView(int currentValue, string partKey, Transform[] prefabs, Action<Transform> despawnFunc)
        {
			// Parts are numbered 1 to prefabs.Length under partKey plus the number. Example: 3
			// prefabs, value 1 removes parts 3 and 2, then spawns part 1 from prefabs[0] if
			// absent. currentValue must not exceed prefabs.Length.
			for (int i = prefabs.Length; i > currentValue; i--)
			{
				string key = partKey + i;
				if (parts.ContainsKey(key))
				{
					despawnFunc(parts[key]);
					parts.Remove(key);
				}
			}
			for (int i = currentValue; i > 0; i--)
			{
				string key = partKey + i;
				if (!parts.ContainsKey(key))
				{
					Transform fx = m3Core.Pool.Spawn(prefabs[i - 1]);
					fx.parent = transform;
					fx.ResetScale();
					fx.localPosition = new Vector3(0, 0, -0.3f);
					parts.Add(key, fx);
					// Each of these prefabs needs a child named "Sprite".
					tk2dBaseSprite fxSprite = fx.Find("Sprite").GetComponent<tk2dBaseSprite>();
					FxUtils.SetAlpha(fxSprite, 1);
				}
			}
		}

		public bool IsNormalBomb
		{
			get
			{ return IsBomb && !IsRainbow; }
		}

		public virtual bool CanAffectNeighbours
		{
			get { return false; }
		}

		public virtual bool IsFixed
		{
			// Only crate and fixator pin a token in place; ice and snow do not.
			get { return (CrateLevel > 0)  ||  (FixatorLevel > 0); }
		}

		public virtual bool IsInteractive
		{
			get { return IsFree; }
		}

		public bool IsFree
		{
			get
			{
				// Dirt is not part of this test.
				return IceLevel == 0 && SnowLevel == 0 && CrateLevel == 0 && FixatorLevel == 0;
			}
		}

		public virtual bool IsBomb
		{
			get { return false; }
		}

		public virtual bool CanExplode
		{
			get { return false; }
		}

		public virtual bool IsRainbow
		{
			get { return false; }
		}

		public virtual bool CanPop
        {
			get
			{
				// A token is poppable when no mechanic reports a container level above 0; with no
				// mechanics this is true.
				return mechanics.All(m => m.ContainerLevel() <= 0);
			}
        }

		public virtual int BombPrice
		{
			get { return 0; }
		}

		public virtual bool CanBeRemovedByThisPop
		{
			get { return CanPop; }
		}

		public virtual bool IsImmuneToBombs
		{
			get { return false; }
		}

		public virtual bool CanDestroyStone
		{
			get { return false; }
		}

		public virtual void InitColor(TokenColor? tokenColor)
		{
		}

		/// <summary>
		/// Each mechanic reads its own key, and a missing key leaves its level alone. A true
		/// IsInCrate or IsTokenFixed flag forces level 1 over any saved level.
		/// </summary>
		public virtual void LoadArgs(JsonArgs args)
		{
			foreach (var mechanic in mechanics)
			{
				// For the key "Ice", either an "IceLevel" int or an "Ice" entry in mechArgs makes
				// the mechanic load.
				if (args.ints.ContainsKey(mechanic.MechanicKey + "Level") || args.mechArgs.ContainsKey(mechanic.MechanicKey))
				{
					mechanic.LoadArgs(args);
				}
			}
			bool valIsInCrate = false;
			args.flags.TryGetValue("IsInCrate", out valIsInCrate);
			if (valIsInCrate)
			{
				this["Crate"] = 1;
			}
			bool valIsTokenFixed = false;
			args.flags.TryGetValue("IsTokenFixed", out valIsTokenFixed);
			if (valIsTokenFixed)
			{
				this["Fixator"] = 1;
			}
			// Subclass arguments load last, after every mechanic level and the forced flags are
			// set.
			LoadArgsImpl(args);
		}

		protected virtual void LoadArgsImpl(JsonArgs args)
		{
		}

		public virtual JsonArgs GetArgs()
		{
			JsonArgs ret = new JsonArgs();
			foreach (var mechanic in mechanics)
			{
				// All mechanics write into the same JsonArgs object.
				mechanic.SetArgs(ret);
			}
			return ret;
		}

		/// <summary>
		/// A neighbour of this token pops; a token that answers adds itself to the set.
		/// </summary>
		public void NeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
		{
			OnNeighbourPop(token, set);
		}

		protected virtual void OnNeighbourPop(AbstractToken token, HashSet<AbstractToken> set)
		{
			// A token in motion ignores neighbour pops.
			if (this.IsMoving)
			{
				return;
			}
			// Only crate and snow layers react to an adjacent pop; ice does not.
			if (CrateLevel > 0 || SnowLevel > 0)
			{
				set.Add(this);
			}
		}

		/// <summary>
		/// Peels at most one layer per pop, in the order of the mechanics. Returns true only when
		/// no mechanic held the pop.
		/// </summary>
		private bool PopMechanics()
		{
			foreach (var mechanic in mechanics)
			{
				if (!mechanic.OnPop())
				{
					return false;
				}
			}
			return true;
		}

		protected virtual void OnPop()
		{
		}

		public bool IsBombLocked
		{
			get
			{
				return isBombLocked;
			}
			set
			{
				isBombLocked = value;
				// Every assignment refreshes the part, so it is spawned on true and despawned on
				// false.
				UpdateTokenPartView(parts, isBombLocked, "bombLock", transform, CellMechanicNode.Instance.BombLock, SimplyRemovePart);
			}
		}

		/// <summary>
		/// Idempotent. A part is spawned only when its key is absent, and it is removed whenever
		/// the property is false. TechUtils may hide child objects of some prefabs before they are
		/// shown.
		/// </summary>
		public static void UpdateTokenPartView(Dictionary<string, Transform> parts, bool property, string partKey, Transform transform, Transform prefab, Action<Dictionary<string, Transform>, string, IPool> removeAction, Action<Transform> initAction = null, float z = -0.2f)
		{
			// Being static, this uses the scene board's pool rather than a token's m3Core.
			IPool pool = Singleton<M3Core>.Instance.Pool;
			if (!property)
			{
				// The caller picks how a part is removed; SimplyRemovePart despawns at once.
				removeAction(parts, partKey, pool);
			}
			else if (!parts.ContainsKey(partKey))
			{
				Transform fx = pool.Spawn(prefab);
				Singleton<M3Core>.Instance.TechUtils.UpdateTokenPartView(prefab, fx);
				// The part is activated before it is parented and placed at depth z.
				fx.gameObject.SetActive(true);
				fx.parent = transform;
				fx.ResetScale();
				fx.localPosition = new Vector3(0, 0, z);
				parts.Add(partKey, fx);
				if (initAction != null)
				{
					initAction(fx);
				}
			}
		}

		public static void SimplyRemovePart(Dictionary<string, Transform> parts, string partKey, IPool pool)
        {
			// Remove on an absent key does nothing, so repeated calls are harmless.
			if (parts.ContainsKey(partKey))
			{
				pool.Despawn(parts[partKey]);
			}
			parts.Remove(partKey);
		}

		public void DespawnPartWithScaleTween(Transform part)
		{
			Sequence seq = DOTween.Sequence();
			// Detached from the token, the part keeps animating where it is while the token moves
			// or is pooled.
			part.parent = null;
			tk2dBaseSprite partSprite = part.Find("Sprite").GetComponent<tk2dBaseSprite>();
			seq.Append(part.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.3f));
			seq.Append(partSprite.DOFade(0, 0.1f));
			// Despawn happens in OnKill, which DOTween runs when the sequence is killed, including
			// after completion under its default auto-kill.
			seq.OnKill(() => m3Core.Pool.Despawn(part));
		}

		public void DespawnPartNow(Transform part)
        {
			m3Core.Pool.Despawn(part);
		}

		public bool IsMoving
		{
			get
			{
				return isMoving;
			}
			set
			{
				isMoving = value;
				// With lock display off, only the flag changes and no part is added or removed.
				if (!m3Core.showLocks)
				{
					return;
				}
				UpdateTokenPartView(parts, isMoving, "movingLock", transform, CellMechanicNode.Instance.MovingLock, SimplyRemovePart);
			}
		}

		public int CrateLevel
		{
			get { return this["Crate"]; }
			set { this["Crate"] = value; }
		}

		public int FixatorLevel
		{
			get { return this["Fixator"]; }
			set { this["Fixator"] = value; }
		}

		public float NeighbourDelay
		{
			get;
			set;
		}

		public bool IsInteractiveAndFree
		{
			get { return (!IsMoving && IsInteractive); }
		}

		public virtual bool IsReadyForMatching
		{
			// Ice and snow do not block matching; a crate, motion or no color do.
			get { return (Color != TokenColor.None) && !IsMoving && CrateLevel == 0; }
		}

		#region Neighbours

		public List<RectPoint> GetM3Neighbours()
		{
			var map = m3Core.tokens;
			// Checks North, East, South, West in turn and returns the first line of this point
			// plus two colored tokens beyond it. Example: from (2,2), North gives (2,3) and (2,4).
			// Colors are not compared; null when no direction fits.
			var DIRECTIONS = new RectPoint[] { RectPoint.North, RectPoint.East, RectPoint.South, RectPoint.West };
			for (int i = 0; i < DIRECTIONS.Length; i++)
			{
				var neighbourPos1 = point + DIRECTIONS[i];
				var neighbourPos2 = point + DIRECTIONS[i] * 2;
				AbstractToken token1;
				map.TryGetValue(neighbourPos1, out token1);
				AbstractToken token2;
				map.TryGetValue(neighbourPos2, out token2);

				if (token1 != null && token2 != null && token1.Color != TokenColor.None && token2.Color != TokenColor.None)
				{
					return new List<RectPoint>() { this.point, neighbourPos1, neighbourPos2 };
				}
			}
			return null;
		}
		#endregion

		private void ResetSpriteAlpha(Transform tr)
        {
			FxUtils.SetAlpha(tr.GetComponentInChildren<tk2dBaseSprite>(), 1);
		}

		public void ResetTokenPosition()
        {
			Transform tr = transform;
			tr.ResetScale();
			tr.ResetRotation();
			Transform scaler = tr.Find("Scaler");
			if (scaler != null)
            {
				scaler.ResetScale();
				scaler.ResetRotation();
			}

			// The board map gives the local position for this grid point.
			tr.localPosition = m3Core.map[point];
		}

		public void CantGoShake(RectPoint dir)
		{
			if (cantGoSeq != null)
			{
				// Only one shake runs at a time.
				return;
			}

			cantGoSeq = DOTween.Sequence();
			cantGoSeq.OnKill(() => cantGoSeq = null);

			var v = new Vector3(dir.X, dir.Y);
			// Squashes along the axis of travel: East (1,0) scales to (0.8, 1) and moves 50 units
			// right, then back. The start position is read when the sequence is built.
			var scaleX = dir.X == 0 ? 1 : 0.8f;
			var scaleY = dir.Y == 0 ? 1 : 0.8f;

			var tr = transform;

			cantGoSeq
				.Append(tr.DOScale(new Vector3(scaleX, scaleY, 1), 0.17f).SetEase(Ease.InQuad))
				.Join(tr.DOLocalMove(tr.localPosition + (v * 50), 0.17f).SetEase(Ease.InQuad));
			cantGoSeq
				.Append(tr.DOScale(new Vector3(1, 1, 1), 0.17f).SetEase(Ease.OutQuad))
				.Join(tr.DOLocalMove(tr.localPosition, 0.17f).SetEase(Ease.OutQuad))
				.AppendCallback(() => cantGoSeq = null);
		}

		private void StartSelectionTween()
		{
			// Bombs never pulse, and the null check keeps a second sequence from stacking.
			if (this is AbstractBomb)
				return;

			if (selectionSeq != null)
				return;

			transform.SetScaleXYZ(1, 1, 1);
			selectionSeq = DOTween.Sequence();
			selectionSeq.OnKill(() => selectionSeq = null);
			selectionSeq.Append(transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.95f));
			selectionSeq.Append(transform.DOScale(new Vector3(1f, 1f, 1), 0.95f));
			// Loops without end until StopSelectionTween or Clear kills it.
			selectionSeq.SetLoops(-1);

		}

		public void StopSelectionTween()
		{
			if (selectionSeq == null)
				return;

			selectionSeq.Kill();
			selectionSeq = null;

			// Killing leaves the scale wherever the pulse was, so it is reset.
			transform.SetScaleXYZ(1, 1, 1);
		}

		public void Jump()
		{
			KillJump();

			// Any running hop is stopped first; a token under snow does not hop.
			if (SnowLevel > 0)
				return;

			_jumpSeq = DOTween.Sequence();
			_jumpSeq.OnKill(() => _jumpSeq = null);

			Transform tr = this.transform;
			var art = tr.GetChild(0);
			_jumpSeq.AppendCallback(() => m3Core.SoundController.Play(CellMechanicNode.Instance.TokenFall));
			float t = 0.1f;
			// Rises 8 units in 0.1 s and falls back in 0.1 s, to the height read when the sequence
			// is built.
			_jumpSeq
				.Append(tr.DOLocalMoveY(tr.localPosition.y + 8, t).SetEase(Ease.OutCirc))
				.Append(tr.DOLocalMoveY(tr.localPosition.y, t).SetEase(Ease.InCirc))
				.AppendCallback(() => _jumpSeq = null);
		}

		public void KillJump()
		{
			if (_jumpSeq != null)
				_jumpSeq.Kill(false);
		}

		public Sequence Shake(List<AbstractToken> shakingList)
		{
			// Wobbles the "Scaler" child for 0.8 s; the token is added to the caller's list and
			// the caller owns the returned sequence.
			Sequence seq = DOTween.Sequence();
			var art = transform.Find("Scaler");
			shakingList.Add(this);
			seq.Append(art.DORotate(new Vector3(0, 0, 5), 0.2f));
			seq.Join(art.DOScale(new Vector3(1.1f, 1.1f, 1), 0.4f));
			seq.Append(art.DORotate(new Vector3(0, 0, 0), 0.2f));
			seq.Append(art.DORotate(new Vector3(0, 0, 5), 0.2f));
			seq.Append(art.DORotate(new Vector3(0, 0, 0), 0.2f));
			seq.Join(art.DOScale(new Vector3(1, 1, 1), 0.2f));
			return seq;
		}

		public Sequence Pop(M3Core.PopContext context, bool isCreatesBomb, float delay = 0)
		{
			// The caller is expected to have set the moving mark; without it only a message is
			// printed and the pop continues.
			if (!IsMoving)
			{
				print("WTF? Popping not moving stuff");
			}

			popContext = context;
			_pendingPops++;

			IsSelected = false;

			Transform tr = this.transform;
			tr.SetScaleXY(1, 1);
			// Reset scale and pull forward to z -1 so the popping token draws above its
			// neighbours.
			tr.SetLocalZ(-1);

			// Example: simulationDurationPerCell 0.35 gives d = 0.05.
			var d = m3Core.simulationDurationPerCell / 7;
			// Read once when Pop is called. Only a token that a goal takes has a collectable target.
			var collectableTarget = GetCollectableTarget();
			// Also read once, before mechanics peel, so the decision holds even if a layer changes
			// it later.
			var canBeRemoved = CanBeRemovedByThisPop;

			_popSeq = DOTween.Sequence();
			if (delay > 0)
			{
				_popSeq.AppendInterval(delay);
			}
			// Tiny intervals put each callback in its own step, so the mechanics peel before the
			// cell hears the pop.
			_popSeq.AppendInterval(0.001f);
			_popSeq.AppendCallback(() =>
			{
				if (PopMechanics())
				{
					OnPop();
				}
			});
			_popSeq.AppendInterval(0.001f);

			// When the token cannot be removed, the sequence only peels mechanics and does the
			// pending-pop bookkeeping; the token stays.
			if (canBeRemoved)
			{
				_popSeq.AppendCallback(() => m3Core.Cells[this.point].OnPop(context));

				// Collectable tokens play no pop sound and spawn no pop particles.
				if (collectableTarget == null)
				{
					_popSeq.AppendCallback(() => m3Core.SoundController.PlayPop(this));
					_popSeq.AppendCallback(() => this.ShopPopFx());
				}
				PlayPopTween(isCreatesBomb, tr, d, collectableTarget);
			}

            _popSeq.AppendInterval(0.001f);

			_popSeq.AppendCallback(() =>
			{
				if (!this.IsMoving)
				{
					Debug.LogError("wtf, not moving");
				}

				// A host popped again through its parts stays locked until its last pop ends.
				if (--_pendingPops == 0)
				{
					m3Core.ClearMovingMark(this, "Token.Pop()");
				}
			});

			// Runs both after completion and when Clear kills the sequence early.
			_popSeq.OnKill(() =>
			{
				// When a bomb is being created, the removal callback returns early, so the token's
				// object goes back to the pool here instead.
				if (isCreatesBomb)
				{
					DespawnOnPop(tr, collectableTarget);
				}

				_popSeq = null;
			});

			return _popSeq;
		}

		/// <summary>
		/// The points that this token's pop hits; a bomb's blast reaches further.
		/// </summary>
		public virtual OrderedSet<RectPoint> SelectVictims()
		{
			// Default is this point alone.
			return new OrderedSet<RectPoint> {Point};
		}

		protected virtual PuzzleTargetInst GetCollectableTarget()
		{
			return null;
		}

		/// <summary>
		/// The three pop steps take 3d + 3d + d = 7d, so the whole pop animation lasts one
		/// simulationDurationPerCell. The token leaves the board at the end unless the pop creates
		/// a bomb.
		/// </summary>
		protected virtual void PlayPopTween(bool isCreatesBomb, Transform tr, float baseDuration, PuzzleTargetInst collectableTarget)
		{
			var d = baseDuration;
			// The fade is joined to the last scale step, so the sprite reaches alpha 0 as it
			// shrinks to 0.3.
			_popSeq

			.Append(tr.DOScale(new Vector3(1.2f, 1.2f, 1), d * 3).SetEase(Ease.OutCirc))

			.Append(tr.DOScale(new Vector3(0.8f, 0.8f, 1), d * 3).SetEase(Ease.InCirc))
			.Append(tr.DOScale(new Vector3(0.3f, 0.3f, 1), d).SetEase(Ease.InCirc))
			.Join(sprite.DOFade(0, d))

			.AppendCallback(() =>
			{
				if (isCreatesBomb)
				{
					// A bomb-creating pop keeps the token on the board; OnKill in Pop returns its
					// object to the pool.
					return;
				}

				if (!IsMoving)
				{
					Debug.LogError("wtf? rm not moving " + id);
					return;
				}

				// Listeners hear of the pop before the board drops the token.
				if (OnRemovedByPopEvent != null) OnRemovedByPopEvent();
				m3Core.RemoveToken(point, this);
			});
		}

		protected virtual void DespawnOnPop(Transform tr, PuzzleTargetInst collectableTarget)
		{
			m3Core.Pool.Despawn(tr);
		}

		public void ShopPopFx()
        {
			// Normal bombs show the blow effect instead of the plain pop particles.
			if (IsNormalBomb)
			{
				ShowBlowFx();
				return;
			}
			Transform fx = m3Core.Pool.Spawn(CellMechanicNode.Instance.TokenPop);
			Vector3 v = m3Core.map[point];
			v.z = -5;
			fx.localPosition = v;
			fx.GetComponent<ParticleSystem>().Play(true);
			Sequence seq = DOTween.Sequence();
			// The particle object returns to the pool 1.1 s later.
			seq.AppendInterval(1.1f);
			seq.OnKill(() => m3Core.Pool.Despawn(fx));
        }

		public void ShowBlowFx()
        {
			// Price 0 or 1 selects BlowFxs[0]; price 2 or more selects BlowFxs[1].
			Transform blowPrefab = ClassicM3MechanicNode.Instance.BlowFxs[Mathf.Clamp(BombPrice - 1, 0, 1)];
			Transform fx = m3Core.Pool.Spawn(blowPrefab);
			Vector3 v = m3Core.map[point];
			v.z = -5;
			fx.localPosition = v;
			fx.GetChild(0).GetComponent<ParticleSystem>().Play(true);
			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(5f);
			seq.OnKill(() => m3Core.Pool.Despawn(fx));
		}

		public void ShowAppearenceFx()
        {
			Transform fx = m3Core.Pool.Spawn(CellMechanicNode.Instance.BonusFx);
			fx.parent = transform;
			// Parented to the token so the effect follows it.
			fx.SetLocalXYZ(0, 0, -7);
			fx.GetChild(0).GetComponent<ParticleSystem>().Play(true);
			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(5);
			seq.OnKill(() => m3Core.Pool.Despawn(fx));
		}

		public float GetDelayToToken(AbstractToken token, M3Core.PopContext ctx = null)
		{
			if (ctx != null && ctx.isDoubleRainbow == true)
			{
				// Example at distance 3: 0.15 s for a double rainbow, 0.3 s for a normal bomb,
				// otherwise no delay.
				return point.DistanceFrom(token.point) * 0.05f;
			}
			return IsNormalBomb ? point.DistanceFrom(token.point) * 0.1f : 0;
		}

		public void ShowAppearanceTween()
		{
			var circle = m3Core.Pool.Spawn(CellMechanicNode.Instance.Circle);
			circle.parent = transform;
			Vector3 v = Vector3.zero;
			v.z = -5;
			circle.localPosition = v;
			// Starts at double scale, shrinks to 1 over 0.9 s while turning 90° over 1.2 s, and
			// fades out from 0.9 s.
			circle.localScale = new Vector3(2, 2, 1);
			circle.localEulerAngles = new Vector3(0, 0, 0);
			var circleSprite = circle.GetComponent<tk2dBaseSprite>();
			FxUtils.SetAlpha(circleSprite, 0.8f);

			var seq = DOTween.Sequence();
			seq.Append(circle.DOScale(1, 0.9f));
			seq.Join(circle.DOLocalRotate(new Vector3(0, 0, 90), 1.2f));
			seq.Insert(0.9f, circleSprite.DOFade(0, 0.3f));
			seq.OnComplete(() => m3Core.Pool.Despawn(circle));
		}

		protected void ShowExplosionTween()
		{
			var circle = m3Core.Pool.Spawn(CellMechanicNode.Instance.Circle);
			// Placed at the board position, not parented, so it stays when the token leaves.
			Vector3 v = m3Core.map[point];
			v.z = -5;
			circle.localPosition = v;
			circle.localScale = new Vector3(0.8f, 0.8f, 1);
			var circleSprite = circle.GetComponent<tk2dBaseSprite>();
			FxUtils.SetAlpha(circleSprite, 0);

			var seq = DOTween.Sequence();
			seq.Append(circleSprite.DOFade(0.8f, 0.1f));
			// Grows to 1 + BombPrice: price 2 gives scale 3.
			seq.Append(circle.DOScale(1 * (1 + BombPrice), 0.3f).SetEase(Ease.Linear));
			seq.Insert(0.3f, circleSprite.DOFade(0, 0.1f));
			seq.OnComplete(() => m3Core.Pool.Despawn(circle));
		}

		public void ShowDebrisTween(Transform prefab)
		{
			var n = 3;
			var angleStep = 60;
			for (int i = 0; i < n; ++i)
			{
				// With n 3 and step 60 the offset is 60, so base angles are 120, 180 and 240,
				// measured from +Y, plus an integer jitter of up to 10. At 180 the shift is (0,
				// -35), straight down.
				var angle = i * angleStep - (n * angleStep / 2 - angleStep / 2) + 180 + (int)(UnityEngine.Random.Range(-0.5f, 0.5f) * 20);
				var z = -5;
				var shift = new Vector3(Mathf.Sin(angle * Mathf.PI / 180) * 35, Mathf.Cos(angle * Mathf.PI / 180) * 35, z);
				Transform debris = m3Core.Pool.Spawn(prefab);
				var p = transform.localPosition;
				p.z = z;
				debris.localPosition = p;
				var debrisSprite = debris.GetComponent<tk2dBaseSprite>();
				FxUtils.SetAlpha(debrisSprite, 0.8f);

				var seq = DOTween.Sequence();
				seq.Append(debris.DOBlendableLocalMoveBy(shift, 0.1f));
				// The outward push of 35 units blends with a 200 unit fall over 0.7 s and a random
				// spin.
				seq.Join(debris.DOBlendableLocalMoveBy(Vector3.down * 200, 0.7f).SetEase(Ease.InQuad));
				seq.Join(debris.DOLocalRotate(new Vector3(0, 0, UnityEngine.Random.Range(-0.5f, 0.5f) * 480), 0.8f, RotateMode.FastBeyond360));
				seq.Insert(0.6f, debrisSprite.DOFade(0, 0.2f));
				seq.OnKill(() => m3Core.Pool.Despawn(debris));
			}
		}

		/// <summary>
		/// A token coming out of the pool, or made new, starts in the state its Clear sets. The
		/// board is set on the first call only.
		/// </summary>
		public virtual void Init(M3Core _m3Core)
		{
			if (m3Core == null)
			{
				m3Core = _m3Core;
			}
			Clear();
		}

		public JsonToken ToJson()
		{
			// Saves the point, the concrete type name, the color as an int and the mechanic args.
			return new JsonToken() {
				x = this.point.X,
				y = this.point.Y,
				name = this.GetType().Name,
				color = (int)this.Color,
				args = GetArgs()
			};
		}

		public virtual void OnShiftPlus()
		{
		}

		public virtual void OnShiftMinus()
		{
		}

		public virtual void Fade(float target, float duration, float delay = 0)
		{
			// Fades every active child sprite, attached parts included, with the same delay.
			var tks = this.gameObject.GetComponentsInChildren<tk2dBaseSprite>();
			for (int i = 0; i < tks.Length; ++i)
			{
				tks[i].DOFade(target, duration).SetDelay(delay);
			}
		}
	}
}
