using System;
using System.Collections.Generic;
using System.Linq;
using Assets.MeldeFen.Match3;
using Assets.Scripts.Json;
using MeldeFen.Match3.Code;
using MeldeFen.Match3.Borders;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Grids;
using PathologicalGames;
using UnityEngine;

namespace MeldeFen.Match3.Token
{
	public class AbstractToken : MonoBehaviour
	{
		[NonSerialized]
		public RectPoint point;

		[NonSerialized]
		public M3Core m3Core;

		public tk2dBaseSprite sprite;

		protected M3Core.PopContext popContext;

		private Sequence cantGoSeq = null;

		private Sequence selectionSeq = null;
		private Sequence _jumpSeq = null;
		private Sequence _popSeq = null;
		public int id = 0;

		private bool isBombLocked = false;
		private bool isMoving = false;
		private bool isSelected = false;

		private readonly RectPoint[] directions = new RectPoint[] {RectPoint.South, RectPoint.East, RectPoint.North, RectPoint.West};

		private SnowBordersHandler bordersHandler;

		protected readonly Dictionary<string, Transform> parts = new Dictionary<string, Transform>();

		private bool isTokenFixed = false;

		private Transform fixator = null;

		private int fixatorLevel = 0;
		private int iceLevel = 0;
		protected int snowLevel = 0;
		private int crateLevel = 0;
		public List<string> Journal = new List<string>();

		public virtual TokenColor Color
		{
			get { return TokenColor.All; }
			set
			{
			}
		}

		public bool IsSelected
		{
			set
			{
				isSelected = value;
				// Mirrors the selection onto the cell when one exists at this point.
				if (m3Core.Cells.ContainsKey(point))
				{
					m3Core.Cells[point].IsInGameSelected = value;
				}
				if (isSelected)
				{
					StartSelectionTween();
				}
				else
				{
					StopSelectionTween();
				}
			}
		}

		/// <summary>
		/// Kills running tweens, resets every cover level and despawns all parts at once. Ice and
		/// snow are removed first so the snow border refresh sees no snow. Every other part goes
		/// through the loop.
		/// </summary>
		public virtual void Clear()
		{
			if (_jumpSeq != null)
				_jumpSeq.Kill();
			if (_popSeq != null)
				_popSeq.Kill();

			IsSelected = false;
			m3Core.ClearMovingMark(this, "Clear");
			this.IsBombLocked = false;

			SpawnPool pool = PoolManager.Pools["Common"];

			iceLevel = 0;
			if (parts.ContainsKey("ice"))
			{
				pool.Despawn(parts["ice"]);
				parts.Remove("ice");
			}

			snowLevel = 0;
			if (parts.ContainsKey("snow"))
			{
				pool.Despawn(parts["snow"]);
				parts.Remove("snow");
			}

			UpdateSnowBorders();
			fixatorLevel = 0;

			crateLevel = 0;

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
			get
			{
				return iceLevel;
			}
			set
			{
				iceLevel = value;
				UpdateIceView();
			}
		}

		private void UpdateIceView()
		{
			SpawnPool pool = PoolManager.Pools["Common"];
			if (parts.ContainsKey("ice"))
			{
				pool.Despawn(parts["ice"]);
				parts.Remove("ice");
			}
			if ((iceLevel > 0) && !parts.ContainsKey("ice"))
			{
				// The prefab index is iceLevel - 1, so iceLevel must lie between 1 and
				// ices.Length.
				Transform fx = pool.Spawn(M3Prefabs.Instance.ices[iceLevel - 1]);
				fx.parent = transform;
				fx.ResetScale();
				fx.localPosition = new Vector3(0, 0, -0.3f);
				parts.Add("ice", fx);
			}
		}

		public int SnowLevel
		{
			get
			{
				return snowLevel;
			}
			set
			{
				snowLevel = value;
				UpdateSnowView();
			}
		}

		public virtual void UpdateSnowView()
		{
			SpawnPool pool = PoolManager.Pools["Common"];
			if (parts.ContainsKey("snow"))
			{
				pool.Despawn(parts["snow"]);
				parts.Remove("snow");
			}
			if ((snowLevel > 0) && !parts.ContainsKey("snow"))
			{
				// The prefab index is snowLevel - 1, so snowLevel must lie between 1 and
				// snowsBanks.Length.
				Transform fx = pool.Spawn(M3Prefabs.Instance.snowsBanks[snowLevel - 1]);
				fx.parent = transform;
				fx.ResetScale();
				fx.localPosition = new Vector3(0, 0, -0.3f);
				parts.Add("snow", fx);
			}
		}

		public void UpdateCrateView(Action<Transform> despawnFunc)
        {
			UpdateSeparatePartsView(crateLevel, "crate", M3Prefabs.Instance.crates, despawnFunc);
		}

		public void UpdateFixatorView(Action<Transform> despawnFunc)
		{
			UpdateSeparatePartsView(fixatorLevel, "fixator", M3Prefabs.Instance.fixators, despawnFunc);
		}

		/// <summary>
		/// Layers are keyed partKey + index, for example "crate1" to "crate3". First, layers above
		/// the level are removed from the top down. Then any missing layers from 1 up to the level
		/// are spawned. For example, going from 3 to 1 removes crate3 and crate2 and keeps crate1.
		/// The level must not exceed prefabs.Length.
		/// </summary>
		private void UpdateSeparatePartsView(int currentValue, string partKey, Transform[] prefabs, Action<Transform> despawnFunc)
        {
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
			get { return (crateLevel > 0)  ||  (fixatorLevel > 0); }
		}

		public virtual bool IsInteractive
		{
			get { return IsFree; }
		}

		public bool IsFree
		{
			get
			{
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
				return crateLevel <= 0 && iceLevel <= 0 && snowLevel <= 0 && fixatorLevel <= 0;
			}
        }

		public virtual int BombPrice
		{
			get { return 0; }
		}

		public virtual void InitColor(TokenColor? tokenColor)
		{
		}

		/// <summary>
		/// A missing key leaves the level at 0. A true IsInCrate or IsTokenFixed flag forces level
		/// 1 over any saved level. Parts are removed without the scale tween, so loading shows no
		/// animation.
		/// </summary>
		public virtual void LoadArgs(JsonArgs args)
		{
			bool valIsInCrate = false;
			args.flags.TryGetValue("IsInCrate", out valIsInCrate);
			args.ints.TryGetValue("CrateLevel", out crateLevel);
			if (valIsInCrate)
			{
				crateLevel = 1;
			}
			this.UpdateCrateView(DespawnPartNow);

			bool valIsTokenFixed = false;
			args.flags.TryGetValue("IsTokenFixed", out valIsTokenFixed);
			args.ints.TryGetValue("FixatorLevel", out fixatorLevel);
			if (valIsTokenFixed)
			{
				fixatorLevel = 1;
			}
			this.UpdateFixatorView(DespawnPartNow);

			args.ints.TryGetValue("IceLevel", out iceLevel);
			UpdateIceView();
			args.ints.TryGetValue("SnowLevel", out snowLevel);
			UpdateSnowView();
		}

		public virtual JsonArgs GetArgs()
		{
			JsonArgs ret = new JsonArgs()
			{
				ints =
				{
					{"CrateLevel", CrateLevel},
					{"IceLevel", IceLevel},
					{"SnowLevel", SnowLevel},
					{"FixatorLevel", FixatorLevel}
				}
			};
			return ret;
		}

		public virtual void OnNeighbourPop(HashSet<AbstractToken> set, List<AbstractToken> collateralBombs)
		{
			// Moving tokens ignore neighbour pops. Only crate and snow covers react to an adjacent
			// pop, while ice and chains do not.
			if (this.IsMoving)
			{
				return;
			}
			if (CrateLevel > 0 || SnowLevel > 0)
			{
				set.Add(this);
			}
		}

		/// <summary>
		/// Peels at most one layer per pop, in the order crate, ice, snow, chain. Returns true only
		/// when there was no cover or the last snow layer just went. When crate, ice or chain
		/// reaches zero, the token is queued in goingToPopAttempt.
		/// </summary>
		protected virtual bool OnPop()
		{
			if (CrateLevel > 0)
			{
				m3Core.SoundController.Play(Sound.Wood);
				CrateLevel--;
				ShowDebrisTween(M3Prefabs.Instance.debrisWood);
				if (CrateLevel == 0)
				{
					m3Core.goingToPopAttempt.Add(this);
				}
				return false;
			}
			if (IceLevel > 0)
			{
				m3Core.SoundController.Play(Sound.Glass);
				IceLevel--;
				ShowDebrisTween(M3Prefabs.Instance.debrisIce);
				if (IceLevel == 0)
				{
					m3Core.goingToPopAttempt.Add(this);
				}
				return false;
			}
			if (SnowLevel > 0)
			{
				m3Core.SoundController.Play(Sound.SnowCrack);
				SnowLevel--;
				ShowDebrisTween(M3Prefabs.Instance.debrisSnow);
				if (SnowLevel == 0)
				{
					return true;
				}
				return false;
			}
			if (FixatorLevel > 0)
			{
				m3Core.SoundController.Play(Sound.Chain);
				FixatorLevel--;
				ShowDebrisTween(M3Prefabs.Instance.debrisChain);
				if (FixatorLevel == 0)
				{
					m3Core.goingToPopAttempt.Add(this);
				}
				return false;
			}
			return true;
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
				UpdateTokenPartView(parts, isBombLocked, "bombLock", transform, M3Prefabs.Instance.bombLock, SimplyRemovePart);
			}
		}

		/// <summary>
		/// Idempotent. A part is spawned only when its key is absent, and it is removed whenever
		/// the property is false. Some prefabs get child objects hidden or start transparent before
		/// they are shown.
		/// </summary>
		public static void UpdateTokenPartView(Dictionary<string, Transform> parts, bool property, string partKey, Transform transform, Transform prefab, Action<Dictionary<string, Transform>, string, SpawnPool> removeAction, Action<Transform> initAction = null, float z = -0.2f)
		{
			SpawnPool pool = PoolManager.Pools["Common"];
			if (!property)
			{
				removeAction(parts, partKey, pool);
			}
			else if (!parts.ContainsKey(partKey))
			{
				Transform fx = pool.Spawn(prefab);
				if (prefab == M3Prefabs.Instance.productiveMark)
				{
					fx.Find("Center").gameObject.SetActive(false);
				}
				if (prefab == M3Prefabs.Instance.colorFixedMark)
				{
					fx.Find("Center").gameObject.SetActive(false);
				}
				if (prefab == M3Prefabs.Instance.bombLock)
				{
					FxUtils.SetAlpha(fx.GetComponent<tk2dBaseSprite>(), 0);
				}
				if (prefab == M3Prefabs.Instance.TeleportEntryMark || prefab == M3Prefabs.Instance.TeleportExitMark)
				{
					fx.Find("Text").gameObject.SetActive(false);
				}
				if (prefab == M3Prefabs.Instance.ArrowMark)
				{
					FxUtils.SetAlpha(fx.Find("Arrow").GetComponent<tk2dBaseSprite>(), 0);
				}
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

		public static void SimplyRemovePart(Dictionary<string, Transform> parts, string partKey, SpawnPool pool)
        {
			if (parts.ContainsKey(partKey))
			{
				pool.Despawn(parts[partKey]);
			}
			// Removing a key that is not present is a no-op, so this method may be called when no
			// part exists.
			parts.Remove(partKey);
		}

		/// <summary>
		/// The part is detached first so it stays in place while the token moves or is despawned.
		/// It grows for 0.3s and fades for 0.1s. DOTween kills the sequence on completion, and that
		/// kill returns the part to the pool.
		/// </summary>
		public void DespawnPartWithScaleTween(Transform part)
		{
			Sequence seq = DOTween.Sequence();
			part.parent = null;
			tk2dBaseSprite partSprite = part.Find("Sprite").GetComponent<tk2dBaseSprite>();
			seq.Append(part.DOScale(new Vector3(1.2f, 1.2f, 1f), 0.3f));
			seq.Append(partSprite.DOFade(0, 0.1f));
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
				// The flag always updates, but the lock marker is only spawned or removed while
				// showLocks is on.
				if (!m3Core.showLocks)
				{
					return;
				}
				UpdateTokenPartView(parts, isMoving, "movingLock", transform, M3Prefabs.Instance.movingLock, SimplyRemovePart);
			}
		}

		public int CrateLevel
		{
			get
			{
				return crateLevel;
			}
			set
			{
				crateLevel = value;
				UpdateCrateView(DespawnPartWithScaleTween);
			}
		}

		public int FixatorLevel
        {
			get
			{
				return fixatorLevel;
			}
			set
			{
				fixatorLevel = value;
				UpdateFixatorView(DespawnPartWithScaleTween);
			}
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

		public bool IsReadyForMatching
		{
			// A crate blocks matching. Ice, snow and chains do not.
			get { return (Color != TokenColor.None) && !IsMoving && CrateLevel == 0; }
		}

		#region Neighbours

		/// <summary>
		/// Only runs that start at this token and go two cells in one direction are tried, in N, E,
		/// S, W order. A run needs both cells to hold a token whose colour is not None. The colours
		/// are not compared with each other. Returns null when no run is found.
		/// </summary>
		public List<RectPoint> GetM3Neighbours()
		{
			var map = m3Core.tokens;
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

			tr.localPosition = m3Core.map[point];
		}

		public void CantGoShake(RectPoint dir)
		{
			if (cantGoSeq != null)
			{
				return;
			}

			cantGoSeq = DOTween.Sequence();
			cantGoSeq.OnKill(() => cantGoSeq = null);

			// Moves 50 units toward dir and squashes to 0.8 along that axis. For East, (1,0), the
			// scale becomes (0.8, 1). The return target is the position read at this moment.
			var v = new Vector3(dir.X, dir.Y);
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
			// Bombs never pulse.
			if (this is AbstractBomb)
				return;

			if (selectionSeq != null)
				return;

			transform.SetScaleXYZ(1, 1, 1);
			selectionSeq = DOTween.Sequence();
			selectionSeq.OnKill(() => selectionSeq = null);
			// Pulses between scale 1 and 1.1 every 0.95s and loops until killed.
			selectionSeq.Append(transform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.95f));
			selectionSeq.Append(transform.DOScale(new Vector3(1f, 1f, 1), 0.95f));
			selectionSeq.SetLoops(-1);

		}

		public void StopSelectionTween()
		{
			if (selectionSeq == null)
				return;

			selectionSeq.Kill();
			selectionSeq = null;

			transform.SetScaleXYZ(1, 1, 1);
		}

		public void Jump()
		{
			KillJump();

			if (SnowLevel > 0)
				return;

			// Rises 8 units in 0.1s, then drops back to the y that was read when the sequence was
			// built. Snow-covered tokens do not jump.
			_jumpSeq = DOTween.Sequence();
			_jumpSeq.OnKill(() => _jumpSeq = null);

			Transform tr = this.transform;
			var art = tr.GetChild(0);
			_jumpSeq.AppendCallback(() => m3Core.SoundController.Play(Sound.TokenFall));
			float t = 0.1f;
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
			if (!IsMoving)
			{
				print("WTF? Popping not moving stuff");
			}

			popContext = context;

			if (m3Core.goingToJump.Contains(this))
			{
				m3Core.RemoveFromJumping(this);
			}

			IsSelected = false;

			Transform tr = this.transform;
			tr.SetScaleXY(1, 1);
			tr.SetLocalZ(-1);

			// The three pop steps take 3d + 3d + d = 7d, so the whole pop animation lasts one
			// simulationDurationPerCell. With 0.35 that gives d = 0.05.
			var d = m3Core.simulationDurationPerCell / 7;
			// Captured before OnPop runs so that neighbour snow borders are still refreshed when
			// this pop clears the last snow layer.
			int initSnowLevel = SnowLevel;
			// Read once when Pop is called. A token is collected only while an unfilled
			// CollectTokens target of its own colour exists.
			var collectableTarget = m3Core.targets.FirstOrDefault(t => t.type == PuzzleTargetType.CollectTokens && t.amount > 0 && t.amount > m3Core.PuzzleValues.GetValue(PuzzleTargetType.CollectTokens, Color) && t.tokenColor == Color);

			_popSeq = DOTween.Sequence();
			if (delay > 0)
			{
				_popSeq.AppendInterval(delay);
			}
			_popSeq.AppendInterval(0.001f);
			_popSeq.AppendCallback(() =>
			{
				OnPop();
				UpdateSnowBorders();
				UpdateSnowBordersAround(initSnowLevel > 0);
			});
			_popSeq.AppendInterval(0.001f);

			if (this.CanPop)
			{
				_popSeq.AppendCallback(() => m3Core.Cells[this.point].OnPop());
				
				if (collectableTarget == null)
				{
					_popSeq.AppendCallback(() => m3Core.SoundController.PlayPop(this));
					_popSeq.AppendCallback(() => this.ShopPopFx());

					_popSeq

					// pop part 1
					.Append(tr.DOScale(new Vector3(1.2f, 1.2f, 1), d * 3).SetEase(Ease.OutCirc))

					// pop part 2
					.Append(tr.DOScale(new Vector3(0.8f, 0.8f, 1), d * 3).SetEase(Ease.InCirc))
					.Append(tr.DOScale(new Vector3(0.3f, 0.3f, 1), d).SetEase(Ease.InCirc))
					.Join(sprite.DOFade(0, d))

					.AppendCallback(() =>
					{
						if (isCreatesBomb)
						{
							return;
						}

						if (!IsMoving)
						{
							Debug.LogError("wtf? rm not moving " + id);
							return;
						}

						m3Core.RemoveToken(point, this);
					});
				}
				else
				{
					// The collect branch runs when Pop is called, not inside _popSeq. The token
					// leaves the model at once, while the flight sequence despawns it after the
					// two moves.
					m3Core.RemoveTokenFromModel(point);
					m3Core.SoundController.Play(Sound.SavedBlackie);
					m3Core.PuzzleValues.IncTarget(PuzzleTargetType.CollectTokens, Color);
					var seq = DOTween.Sequence();
					var p = m3Core.map[point];
					seq.Append(tr.DOLocalMove(p + new Vector3(0, 30, 0), m3Core.simulationDurationPerCell));
					// The target is offset half a cell right and down. With no collect targets,
					// the token flies to (0, 0, -5).
					seq.Append(tr.DOMove(
						!Singleton<M3Prefabs>.Instance.CollectTarget.IsEmpty()
							? Singleton<M3Prefabs>.Instance.CollectTarget[Color].position +
							  new Vector3(Singleton<M3Core>.Instance.side / 2f,
								  -Singleton<M3Core>.Instance.side / 2f)
							: new Vector3(0, 0, -5),
						m3Core.simulationDurationPerCell * 8).SetEase(Ease.InQuad));
					seq.OnKill(() => m3Core.Pool.Despawn(tr));
				}
			}

            _popSeq.AppendInterval(0.001f);

			_popSeq.AppendCallback(() =>
			{
				if (!this.IsMoving)
				{
					Debug.LogError("wtf, not moving");
					m3Core.printToken("POP", this);
				}

				m3Core.ClearMovingMark(this, "Token.Pop()");
			});

			_popSeq.OnKill(() =>
			{
				// When a bomb is being created, the removal callback returns early, so the token's
				// object goes back to the pool here instead. A collected token is despawned by its
				// own flight sequence.
				if (isCreatesBomb && collectableTarget == null)
				{
					m3Core.Pool.Despawn(tr);
				}

				_popSeq = null;
			});

			return _popSeq;
		}

		public void ShopPopFx()
        {
			if (IsNormalBomb)
			{
				ShopBlowFx();
				return;
			}
			Transform fx = m3Core.Pool.Spawn(M3Prefabs.Instance.tokenPop) as Transform;
			Vector3 v = m3Core.map[point];
			v.z = -5;
			fx.localPosition = v;
			fx.GetComponent<ParticleSystem>().Play(true);
			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(1.1f);
			seq.OnKill(() => m3Core.Pool.Despawn(fx));
        }

		private void ShopBlowFx()
        {
			// A BombPrice of 1 or less uses the first blow effect, and 2 or more uses the second.
			Transform blowPrefab = M3Prefabs.Instance.blowFxs[Mathf.Clamp(BombPrice - 1, 0, 1)];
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
			Transform fx = m3Core.Pool.Spawn(M3Prefabs.Instance.bonusFx) as Transform;
			fx.parent = transform;
			fx.SetLocalXYZ(0, 0, -7);
			fx.GetChild(0).GetComponent<ParticleSystem>().Play(true);
			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(5);
			seq.OnKill(() => m3Core.Pool.Despawn(fx));
		}

		public float GetDelayToToken(AbstractToken token, M3Core.PopContext ctx = null)
		{
			// The delay grows with grid distance: 0.05s per unit for a double rainbow and 0.1s for
			// a normal bomb. At distance 4 that is 0.2s or 0.4s. Other tokens react with no delay.
			if (ctx != null && ctx.isDoubleRainbow == true)
			{
				return point.DistanceFrom(token.point) * 0.05f;
			}
			return IsNormalBomb ? point.DistanceFrom(token.point) * 0.1f : 0;
		}

		public void ShowAppearanceTween()
		{
			var circle = m3Core.Pool.Spawn(M3Prefabs.Instance.circle) as Transform;
			circle.parent = transform;
			Vector3 v = Vector3.zero;
			v.z = -5;
			circle.localPosition = v;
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
			var circle = m3Core.Pool.Spawn(M3Prefabs.Instance.circle) as Transform;
			Vector3 v = m3Core.map[point];
			v.z = -5;
			circle.localPosition = v;
			circle.localScale = new Vector3(0.8f, 0.8f, 1);
			var circleSprite = circle.GetComponent<tk2dBaseSprite>();
			FxUtils.SetAlpha(circleSprite, 0);

			var seq = DOTween.Sequence();
			seq.Append(circleSprite.DOFade(0.8f, 0.1f));
			// The circle grows to 1 + BombPrice times its size, so a price of 2 reaches scale 3.
			// The fade starts at 0.3s, while the growth is still running.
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
				// The base angles come out as 120, 180 and 240 degrees, a fan that points
				// downward. Each gets a whole-degree jitter of up to ±10.
				var angle = i * angleStep - (n * angleStep / 2 - angleStep / 2) + 180 + (int)(UnityEngine.Random.Range(-0.5f, 0.5f) * 20);
				var z = -5;
				var shift = new Vector3(Mathf.Sin(angle * Mathf.PI / 180) * 35, Mathf.Cos(angle * Mathf.PI / 180) * 35, z);
				Transform debris = m3Core.Pool.Spawn(prefab) as Transform;
				var p = transform.localPosition;
				p.z = z;
				debris.localPosition = p;
				var debrisSprite = debris.GetComponent<tk2dBaseSprite>();
				FxUtils.SetAlpha(debrisSprite, 0.8f);

				var seq = DOTween.Sequence();
				seq.Append(debris.DOBlendableLocalMoveBy(shift, 0.1f));
				seq.Join(debris.DOBlendableLocalMoveBy(Vector3.down * 200, 0.7f).SetEase(Ease.InQuad));
				seq.Join(debris.DOLocalRotate(new Vector3(0, 0, UnityEngine.Random.Range(-0.5f, 0.5f) * 480), 0.8f, RotateMode.FastBeyond360));
				seq.Insert(0.6f, debrisSprite.DOFade(0, 0.2f));
				seq.OnKill(() => m3Core.Pool.Despawn(debris));
			}
		}

		public void UpdateSnowBordersAround(bool force = false)
		{
			UpdateSnowBordersAround(this.point, force);
		}

		/// <summary>
		/// Refreshes the four orthogonal neighbours and, by pairing each direction with the next
		/// one, the four diagonal ones. Only snowy tokens that are not moving are refreshed.
		/// Nothing happens unless this token has snow or force is set.
		/// </summary>
		public void UpdateSnowBordersAround(RectPoint p, bool force = false)
		{
			if (!force && SnowLevel == 0)
			{
				return;
			}
			for (int i = 0; i < 4; ++i)
			{
				AbstractToken token;
				m3Core.tokens.TryGetValue(p + directions[i], out token);
				AbstractToken diagonalToken;
				m3Core.tokens.TryGetValue(p + directions[i] + directions[(i + 1) % 4], out diagonalToken);
				if (token != null && token.SnowLevel > 0 && !token.IsMoving)
				{
					token.UpdateSnowBorders();
				}
				if (diagonalToken != null && diagonalToken.SnowLevel > 0 && !diagonalToken.IsMoving)
				{
					diagonalToken.UpdateSnowBorders();
				}
			}
		}

		public void UpdateSnowBorders()
		{
			bordersHandler.UpdateBorders();
		}

		/// <summary>
		/// Only the first call takes effect. bordersHandler exists only after this call, so
		/// UpdateSnowBorders and Clear need Init first.
		/// </summary>
		public void Init(M3Core _m3Core)
		{
			if (m3Core != null)
			{
				return;
			}
			m3Core = _m3Core;
			bordersHandler = new SnowBordersHandler(this, m3Core);
		}

		public JsonToken ToJson()
		{
			JsonToken ret = new JsonToken() {
				x = this.point.X,
				y = this.point.Y,
				name = this.GetType().Name,
				color = (int)this.Color,
				args = GetArgs()
			};
			return ret;
		}

		public virtual void OnShiftPlus()
		{
		}

		public virtual void OnShiftMinus()
		{
		}

		public virtual void Fade(float target, float duration, float delay = 0)
		{
			var tks = this.gameObject.GetComponentsInChildren<tk2dBaseSprite>();
			for (int i = 0; i < tks.Length; ++i)
			{
				tks[i].DOFade(target, duration).SetDelay(delay);
			}
		}
	}
}
