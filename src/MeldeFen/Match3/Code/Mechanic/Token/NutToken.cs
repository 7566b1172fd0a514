/*
 * A plain nut token that uses every AbstractNutToken default: NutMechanicNode assets, a maximum of
 * 3, and the Nuts target.
 */
using MeldeFen.Match3.Code.Mechanic.Node;
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Code.Mechanic.Token
{
    public class NutToken : AbstractNutToken
    {
    }
}
