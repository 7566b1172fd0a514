/*
 * Holds a tree of puzzle states in which each node links back to its parent and records the move
 * that produced it. Walking the parent links up to the root rebuilds the move sequence, either as
 * a log line or as coordinate arrays. Moves and nodes compare and hash by their text form, so
 * nodes with the same move are equal whatever their board state.
 */
using Gamelogic.Grids;
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Domain;

namespace Assets.Scripts.Nodes {
	public class MoveAction {
		public RectPoint point1;
		public RectPoint point2;

		public MoveAction() {

		}

		public override string ToString() {
			return point1 + "->" + point2;
		}

		public override bool Equals(object obj) {
			return ToString().Equals(obj.ToString());
		}

		public override int GetHashCode() {
			return ToString().GetHashCode();
		}
	}

	public class Node {
		public List<Node> children = new List<Node>();
		public MoveAction moveAction;
		public Node parent;
		public List<JsonMapEntity> mapEntities;
		public int depth;
		public Boolean isWin;
		public RectPoint winPoint;

		public Node() {

		}

		public void AddChild(Node node) {
			children.Add(node);
		}

		public void Print() {
			var str = string.Empty;
			var curNode = this;
			// The root has no parent and no move, so it adds nothing to the text.
			while (curNode.parent != null) {
				str = curNode.moveAction + "," + str;
				curNode = curNode.parent;
			}
			Debug.Log("winpoint: " + winPoint + " " + str);
		}

		public List<int[]> ToSolution() {
			var curNode = this;
			var result = new List<int[]>();
			while (curNode.parent != null) {
				// Each entry is laid out as {fromX, fromY, toX, toY}.
				var curSol = new int[] { curNode.moveAction.point1.X, curNode.moveAction.point1.Y, curNode.moveAction.point2.X, curNode.moveAction.point2.Y };
				// The walk runs leaf to root, so inserting at the front leaves the list in play
				// order.
				result.Insert(0, curSol);

				curNode = curNode.parent;
			}
			return result;
		}

		public override string ToString() {
			// Nodes without a move, such as the root, all give the empty string and so compare
			// equal.
			if (this.moveAction == null)
				return string.Empty;
			else
				return moveAction.ToString();
		}

		public override bool Equals(object obj) {
			return ToString().Equals(obj.ToString());
		}

		public override int GetHashCode() {
			return ToString().GetHashCode();
		}
	}
}
