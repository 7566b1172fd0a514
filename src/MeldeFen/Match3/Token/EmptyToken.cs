/*
 * Declares a token subclass adding nothing to AbstractToken.
 */
using MeldeFen.Match3.Code.Token;
using UnityEngine;

namespace MeldeFen.Match3.Token
{
	public class EmptyToken : AbstractToken
	{
		public EmptyToken()
		{
		}
	}
}
