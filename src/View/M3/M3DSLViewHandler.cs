/*
 * Runs a one-off reward picker that lays out nine chests in a 3×3 grid, each hiding a shuffled
 * copy of a product prefab from List. The first tap on any chest records the pick time in the save
 * and lowers the back button. A second tap on that same chest awards its product and fades every
 * chest out. The shared _choosed and _done fields gate both the taps and Close, and Close refuses
 * to run between the two taps.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Assets.Scripts;
using Assets.Scripts.Grid;
using Assets.Scripts.View;
using Assets.Scripts.View.Attribute;
using Assets.Scripts.View.Handler;
using Audio;
using MeldeFen.TK2DEasyBinding.MonoView;
using DG.Tweening;
using Gamelogic.Extensions;
using Gamelogic.Extensions.Algorithms;
using Gamelogic.Grids;
using State;
using UnityEngine;
using View.M3.DLS;

namespace View.M3 {
    public class M3DSLView {
        public static object IsVisible;
        public static object Back;
    }

    public class M3DSLViewHandler : MyViewHandler<M3DSLViewHandler> {
        /// <summary>
        /// This is the cell size for the RectMap layout, so neighbouring chests are placed 300
        /// units apart.
        /// </summary>
        const int Side = 300;
        /// <summary>
        /// The back button moves between these local Y values, a 400-unit slide in either
        /// direction.
        /// </summary>
        const int ButtonDown = -268;
        const int ButtonUp = 132;

        public Transform Pivot;
        public DLSChest Chest;
        public tk2dTextMesh TextMesh;
        public GameObject BackButton;
        public AudioClip OpenChest;

        /// <summary>
        /// Open reads one entry per grid cell, so this list needs at least nine prefabs.
        /// </summary>
        public List<DLSProduct> List = new List<DLSProduct>();

        /// <summary>
        /// _choosed holds the first chest tapped and _done is set once its reward is taken; each
        /// Open resets both.
        /// </summary>
        DLSChest _choosed = null;
        bool _done = false;

        protected override Expression<Func<object>> propertyExpression {
            get { return () => M3DSLView.IsVisible; }
        }

        public override bool OnBackButton() {
            Close();
            return true;
        }

        public override int ZOrder {
            get { return 1; }
        }

        public override void Open() {
            // The button snaps down before opening, then slides up over one second.
            BackButton.transform.SetLocalY(ButtonDown);
            base.Open();

            // The start view is closed here and reopened in Close, so the two views alternate.
            Views.Get<M3StartViewHandler>().Close();

            _choosed = null;
            _done = false;

            // This clears the chests left from an earlier opening before the new grid is built.
            Pivot.DestroyChildren();
            TextMesh.text = StateHolder.GetTranslation("choose_a_box");
            binding.SetOnClick(() => M3DSLView.Back, () => OnBackButton());
            BackButton.transform.DOLocalMoveY(ButtonUp, 1f);

            var grid = RectGrid<DLSChest>.Rectangle(3, 3);
            var rm = new RectMap(new Vector2(Side, Side))
                .WithWindow(GridUtils.ScreenRect)
                .AlignMiddleCenter(grid).To3DXY();

            // Shuffling a copy keeps List in its order and deals the prefabs differently on each
            // opening.
            var myList = new List<DLSProduct>(List);
            myList.Shuffle();
            int i = 0;
            foreach (var item in grid) {
                var insChest = Instantiate(Chest);
                var v = rm[item];
                insChest.transform.parent = Pivot;
                insChest.transform.localPosition = new Vector3(v.x, v.y, 0);
                insChest.name = item.X + "," + item.Y;

                var insCard = Instantiate(myList[i++]);
                insCard.transform.parent = insChest.transform;
                insCard.transform.ResetLocalPosition();
                insCard.transform.SetLocalZ(1);

                grid[item] = insChest;

                var tk2dButton = insChest.GetComponentInChildren<tk2dUIItem>();

                // Each handler captures its own chest and card, but its outcome depends on the
                // shared _choosed and _done.
                tk2dButton.OnClick += () => {
                    if (_choosed != null) {
                        // Only a repeat tap on the chosen chest counts. Taps on other chests, or
                        // any tap after _done, do nothing.
                        if (insChest == _choosed && !_done) {
                            _done = true;

                            TextMesh.text = string.Empty;
                            var seq = DOTween.Sequence();

                            insCard.Aquire();

                            // The card grows to 1.5x while it and the chest shadow fade over one
                            // second.
                            seq.Append(insCard.transform.DOScale(new Vector3(1.5f, 1.5f, 1), 1f));
                            seq.Join(insCard.transform.DOFadeTransform(0, 1f, 0));
                            seq.Join(insChest.Shadow.DOFade(0, 1f));

                            // Tweens joined after this gap start together with it, so the other
                            // chests fade only after the card animation ends.
                            seq.AppendInterval(0.1f);

                            foreach (var point in grid) {
                                var chest = grid[point];
                                if (chest != insChest) {
                                    seq.Join(chest.Sprite.DOFade(0, 1f));
                                }
                            }

                            // The back button rises again only when every fade has finished.
                            seq.OnComplete(() => {
                                BackButton.transform.DOLocalMoveY(ButtonUp, 1);
                            });
                        }
                    }
                    else {
                        // This is the first tap on any chest. The pick time is stored in UTC and
                        // saved at once, before the reward is taken.
                        save.lastDLSDate = DateTime.UtcNow;
                        StateHolder.Instance.SaveGame();
                        StateHolder.Instance.UpdateLocalNotification();
                        AudioManager.Instance.PlayOneShot( OpenChest );
                        insChest.Sprite.DOFade( 0, 1 );
                        _choosed = insChest;

                        TextMesh.text = StateHolder.GetTranslation("collect_your_reward");
                        // Hiding the back button matches Close, which refuses to close until the
                        // reward is collected.
                        BackButton.transform.DOLocalMoveY(ButtonDown, 1);
                    }
                };
            }
        }

        public override void Close() {
            // Unity's object check treats an unset _choosed as false, so closing is blocked only
            // after a pick and before collection.
            if (_choosed && !_done) {
                return;
            }
            base.Close();
            Views.Get<M3StartViewHandler>().Open();
        }
    }
}
