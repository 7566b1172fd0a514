using System;
using System.Reflection;
using MeldeFen.Match3.Code.Pool;

namespace MeldeFen.Match3.Code.Mechanic.Node
{
    /// <summary>
    /// A mechanic node whose [PoolIt] prefabs are handed to the pool when the node loads.
    /// </summary>
    public class MechanicNode<T> : AbstractMechanicNode<T> where T : AbstractMechanicBehaviour
    {
        protected override void OnMechanicLoaded()
        {
            foreach (var field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var poolIt = (PoolIt)Attribute.GetCustomAttribute(field, typeof(PoolIt));
                var value = field.GetValue(this);
                if (poolIt != null && value != null)
                {
                    AddRecycleBin(value, poolIt.Preload);
                }
            }
        }
    }
}
