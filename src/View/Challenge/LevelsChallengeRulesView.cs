/*
 * Challenge rules view that adds nothing to its base view, since content initialization is empty.
 */
using UnityEngine;
using SimpleJSON;
using Model;
using Controller;

namespace View.Challenge
{

    public class LevelsChallengeRulesView : AbstractChallengeRulesView {

		public LevelsChallengeRulesView() : base()
		{
			
		}

		protected override void InitContent()
		{
		}

    }
}
