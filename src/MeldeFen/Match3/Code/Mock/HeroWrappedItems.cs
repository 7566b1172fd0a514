/*
 * Binds heroes to items at M3LineView.Heroes, showing each hero's line bonus object and its
 * progress text; heroes without a bonus get an empty label and no picture. Also defines
 * LineControlMockUI, a component that owns an EnemyWrappedItems list and forwards enemy updates
 * and clears to it.
 */
using System.Collections.Generic;
using Assets.TK2DEasyBinding.Binders;
using Assets.TK2DEasyBinding.Bindings;
using Assets.Tools;
using MeldeFen.Lang;
using MeldeFen.M3Line.Code;
using MeldeFen.TK2DEasyBinding.Attributes;
using MeldeFen.TK2DEasyBinding.MonoView;
using Gamelogic.Extensions;
using UnityEngine;
using UnityEngine.EventSystems;
using Code.Debugging;
using MeldeFen.Match3.Code.Mock;
using MeldeFen.Match3.Code;
using SharedUtilities;
using Gamelogic.Essentials.Core;
using System;
using Assets.MeldeFen.Match3;
using Gamelogic.Essentials;
using MeldeFen.Match3.Code.Mechanic.Token.LineBomb;
using MeldeFen.Match3.Code.Mech.Shooter;
using MeldeFen.Match3.Code.Mechanic.Node;
using TokenColor = Assets.MeldeFen.Match3.TokenColor;
using System.Linq.Expressions;
using Assets.TK2DEasyBinding.Bindings.Bindables;
using MeldeFen.Match3.Code.Mechanic;
using MeldeFen.Match3.Code.Token;
using MeldeFen.TK2DEasyBinding.BindAdapter;

using MeldeFen.Match3.Code.Control;

namespace MeldeFen.Match3.Code.Mock
{
    public class HeroWrappedItems : MyWrappedItems<HeroController>
    {
        readonly Expression <System.Func<object>> _pathExpression = () => M3LineView.Heroes;

        public HeroWrappedItems()
            : base()
        {
        }
        protected override Expression<System.Func<object>> PathExpression { get { return _pathExpression; } }
        protected override string GetTextByTarget(HeroController key)
        {
            return key.Bonus == null ? string.Empty : key.GetBonusProgressText();
        }

        protected override GameObject GetGOByTarget(HeroController key)
        {
            // Returning null is the no-bonus case, which matches the empty text above.
            if (key.Bonus == null) return null;
            var lineBonusController = key.Bonus;
            // The hero's color and bonus level are written onto its own bonus controller before
            // its object is returned, so the picture shows current values. This changes the hero's
            // controller itself.
            lineBonusController.SimplySetColor(key.Color);
            lineBonusController.Level = key.HeroData.GetBonusLevel();
            return lineBonusController.gameObject;
        }

        protected override void SetPicture(tk2dItemBinding item, GameObject go)
        {
            // Draws the picture through M3UIController.SetPrettyPicture on the item's game object,
            // passing 1.0f.
            M3UIController.SetPrettyPicture(item.GameObject.gameObject, go, 1.0f);
        }
    }



        public class LineControlMockUI : MonoBehaviour
        {
            /// <summary>
            /// Created together with the component and reused by every update and clear.
            /// </summary>
            readonly EnemyWrappedItems _enemyWrappedItems = new EnemyWrappedItems();

            public void UpdateEnemiesDetailsView(List<EnemyController> enemies)
            {
                _enemyWrappedItems.UpdateItems(enemies);
            }

            public void Clear()
            {
                _enemyWrappedItems.Clear();
            }
        }
    }
