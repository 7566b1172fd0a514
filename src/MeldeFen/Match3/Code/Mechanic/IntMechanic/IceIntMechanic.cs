/*
 * Wraps a token in up to three ice levels. Each pop goes through the shared cover logic with the
 * glass sound and ice debris, and the view swaps in one pooled ice prefab per level.
 */
namespace MeldeFen.Match3.Code.Mechanic.IntMechanic
{
	using Gamelogic.Extensions;
	using MeldeFen.Match3.Code.Token;
	using UnityEngine;
	using MeldeFen.Match3.Code.Mechanic.Node;

    public class IceIntMechanic : AbstractTokenIntMechanic
    {
		public IceIntMechanic(AbstractToken token) : base(token)
		{
		}

		public override string MechanicKey
		{
			get { return "Ice"; }
		}

		protected override void UpdateMechanicView()
        {
			UpdateIceView();
        }

        private void UpdateIceView()
        {
			var parts = Token.parts;
			var pool = M3Core.Instance.Pool;
			const string partKey = "ice";
			var level = IntValue;

			if (parts.ContainsKey(partKey))
			{
				pool.Despawn(parts[partKey]);
				parts.Remove(partKey);
			}
			if(level > 0)
			{
				var part = pool.Spawn(AbstractMechanicNode<IceMechanicNode>.Instance.Ices[(level - 1)]);
				part.parent = Token.transform;
				part.ResetScale();
				// The ice is shifted along z, unlike the zero offset that cell covers use.
				part.localPosition = new Vector3(0, 0, -0.3f);
				parts.Add(partKey, part);
			}
        }

		public override int ValuesLimit
		{
			get { return 3; }
		}

        public override bool OnPop()
		{
			var result = CoverPop(AbstractMechanicNode<IceMechanicNode>.Instance.GlassHit, AbstractMechanicNode<IceMechanicNode>.Instance.DebrisIce);
			// The token is queued for a pop attempt on every pop, whatever CoverPop returned.
			M3Core.Instance.GoingToPopAttempt.Add(Token);
			return result;
        }

		public override int ContainerLevel()
		{
			return _intValue;
		}
	}
}
