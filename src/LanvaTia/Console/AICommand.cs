/*
 * A debug console command that applies the entered weights and minimum simulation count to the AI
 * player at the chosen position. Its help text reports whether any AI players exist in the scene.
 */
using System.Text;
using UnityEngine;
using Hearts.AI;

namespace LanvaTia.Console
{
	[Alias("AI")]
	[Category(new string[] { "In game" })]
	public class AICommand : DebugConsoleCommand
	{
		public EnemyPosition enemy;

		public int firstWeight;

		public int secondWeight;

		public int thirdWeight;

		public int fourthWeight;

		public int minSimulation;



		public override void Execute(string[] args)
		{
			AIPlayerView[] aIPlayerViews = GameObject.FindObjectsOfType<AIPlayerView>();

			foreach (AIPlayerView ai in aIPlayerViews)
			{
				// Positions are compared as integers; only the first matching view is changed, and
				// if none matches, no AI is changed.
				if ((int)ai._position == (int)enemy)
				{
					// A fresh config is built on each run, so any config fields not set here keep
					// their defaults.
					LevelConfig config = new LevelConfig();
					config.firstWeight = firstWeight;
					config.secondWeight = secondWeight;
					config.thirdWeight = thirdWeight;
					config.fourthWeight = fourthWeight;
					config.minSimulation = minSimulation;

					ai.SetAiLevel(config);
					break;
				}
			}

			StringBuilder message = new StringBuilder();
			message.AppendLine(string.Format("Set AI Level Config Success at {0}", enemy.ToString()));
			message.AppendLine(string.Format("First Weight : {0}", firstWeight));
			message.AppendLine(string.Format("Second Weight : {0}", secondWeight));
			message.AppendLine(string.Format("Third Weight : {0}", thirdWeight));
			message.AppendLine(string.Format("Fourth Weight : {0}", fourthWeight));
			message.AppendLine(string.Format("Min Simulation : {0}", minSimulation));
		}

		public override string HelpInfo()
		{
			string result = string.Empty;

			AIPlayerView[] aIPlayerViews = GameObject.FindObjectsOfType<AIPlayerView>();

			// Finding no AI views means no game is being played, so the help shows a red warning
			// instead of the green available marker.
			if (aIPlayerViews == null || aIPlayerViews.Length == 0)
			{
				result += string.Format("\n<color=#ff0000ff> {0}</color>",
					"The command only execute in-game\n" +
					" please play game before using command");
			}
			else
			{
				result += string.Format("\n<color=#00ff00ff>{0}</color>",
					"AVAILABLE ");
			}

			return result;
		}
	}
}
