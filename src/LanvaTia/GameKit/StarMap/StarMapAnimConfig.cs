using System;

namespace LanvaTia.GameKit.StarMap
{
	/// <summary>
	/// Star map animation timings in seconds, set on the views.
	/// </summary>
	[Serializable]
	public class StarMapAnimConfig
	{
		public TransitionIn transitionIn = new TransitionIn();
		public Completed completed = new Completed();
		public Unlock unlock = new Unlock();

		[Serializable]
		public class TransitionIn
		{
			public float constellationFade;
			public float cameraMove;
		}

		[Serializable]
		public class Completed
		{
			public float fade;
			public float delayNextConstellation;
		}

		[Serializable]
		public class Unlock
		{
			public float starFly;
		}
	}
}
