/*
 * A persistent holder that loads the ResourceEmitterView prefab and registers it as a binding
 * root.
 */
using UnityEngine;
using Gamelogic.Extensions;

namespace Fx
{
    public class ResourceEmitterViewHolder : AbstractViewHolder<ResourceEmitterViewHolder>
    {
        protected override string ViewName {
            get { return "ResourceEmitterView"; }
        }
    }
}
