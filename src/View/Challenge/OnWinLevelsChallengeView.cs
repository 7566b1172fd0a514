/*
 * Challenge view that, when opened with challenge data, shows the "won" integer argument in a text
 * mesh and shakes its scale.
 */
using UnityEngine;
using SimpleJSON;
using Model;
using Controller;
using Assets.Scripts;

namespace View.Challenge
{

	public class OnWinLevelsChallengeView : AbstractChallengeRulesView
	{
		/// <summary>
		/// Must be assigned before OpenWithArgs runs, which writes its text.
		/// </summary>
		public tk2dTextMesh textMesh;

		public OnWinLevelsChallengeView() : base()
		{

		}

		protected override void InitContent()
		{
		}

		public void OpenWithArgs(JsonChallenge json)
		{
			Open();
			textMesh.text = json.Args.ints["won"].ToString();
			Constants.ShakeScale(1, textMesh.transform);
		}

	}
}
