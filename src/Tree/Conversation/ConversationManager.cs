/*
 * Plays a scripted dialogue between two characters with a DOTween sequence. It places both side by
 * side, alternates their lines with a look-at before each line, and finally sends the first one
 * home.
 */
using DG.Tweening;
using Gamelogic.Extensions;
using UnityEngine;

namespace Tree.Conversation
{
	public class ConversationManager : MonoBehaviour
	{
		string[] conv1 = { "Good morning!", "Good morning!",
						   "Have you seen my pencil?", "What color it was?",
						   "I think it was red...", "No, sorry",
						   "Hope nobody has stolen it", "See you"
						 };

		string[] conv2 = { "Доброе утро!", "Доброе утро!",
						   "Не видел мой карандаш?", "А какого он был цвета?",
						   "Я думаю красный...", "Извини, нет",
						   "Надеюсь, никто его не украл", "До встречи!"
						 };


		public void Init(BlackieInTreeController b1, BlackieInTreeController b2)
		{
			print("Init conversation: " + b1.name + " + " + b2.name);

			//move p1 and p2 to chat position
			b1.transform.SetLocalXYZ(Random.Range(-200, -150), -220f, -5f);
			b2.transform.SetLocalXYZ(Random.Range(200, 150), -220f, -5f);

			var s = DOTween.Sequence();
			s.AppendInterval(2f);
			var strs = conv2;
			// Lines are taken in pairs, so i runs 0, 2, 4, 6 for eight lines. A trailing odd line
			// would never be spoken.
			for (var i = 0; i < strs.Length - 1; i += 2)
			{
				// Each intent is a new local per iteration, so each callback captures its own text
				// rather than the last one.
				var intent = new BlackieInTreeController.BlackieIntent
				{
					testText = strs[i],
					disableEyes = true
				};

				s.AppendCallback(() => { b1.LookAt(b2.transform.position, 1f); });
				s.AppendInterval(0.5f);
				s.AppendCallback(() => b1.Say(intent));
				s.AppendInterval(3.5f);

				var intent2 = new BlackieInTreeController.BlackieIntent
				{
					testText = strs[i + 1],
					disableEyes = true
				};

				s.AppendCallback(() => { b2.LookAt(b1.transform.position, 1f); });
				s.AppendInterval(0.5f);
				s.AppendCallback(() => b2.Say(intent2));
				// Each pair takes 0.5 + 3.5 + 0.5 + 3.7 = 8.2 s. Four pairs plus the opening 2 s
				// put GoHome about 34.8 s after Init.
				s.AppendInterval(3.7f);
			}

			s.AppendCallback(() =>
			{
				print("Nicely done! Participant 1 is going home...");
				b1.GoHome();
			});
		}
	}
}
