/*
 * Lists four straight border sides and eight corner kinds, each corner split into outward and
 * inward.
 */
using UnityEngine;

namespace Assets.Scripts.Domain {
    public enum BorderType {
        Left, Right, Up, Down,
        LeftDownOut, LeftUpOut, RightDownOut, RightUpOut, 
        LeftDownIn, LeftUpIn, RightDownIn, RightUpIn
    }
}
