/*
 * Builds the tutorial step list once global data has loaded. The list holds the configured steps,
 * plus enabled defaults for any missing step up to _maxTutorialStep, sorted by step.
 * HighestTutorialStep is the largest enabled step in that range, or -1 when none is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanvaTia.App.Core;
using LanvaTia.App.Core.Data;
using LanvaTia.App.Core.Event;
using Zenject;

public class TutorialManager : AbstractGameSystem
{
	[Inject]
	private GameData _gameData = null;

    public int HighestTutorialStep { get; private set; }

	[SerializeField]
	private int _maxTutorialStep = 6;

	[HideInInspector]
	public List<TutorialData> tutorialData;

	// Use this for initialization
	void Start()
    {
		_gameData.OnGlobalDataLoaded += OnGlobalDataLoaded;
	}

	private void OnGlobalDataLoaded()
	{
		TutorialConfig configData = _gameData.GetGlobalData<TutorialConfig>();
		// Copied into a new list so the added defaults don't change the config's own list.
		tutorialData = new List<TutorialData>(configData.stepDetail);

        int highestStep = -1;
		for (int i = 0; i < _maxTutorialStep; i++)
		{
			int step = i + 1;
			TutorialData data = tutorialData.Find(x => x.step == step);
			if (data == null)
			{
				data = new TutorialData()
				{
					step = step,
					enable = true
				};
				tutorialData.Add(data);
			}

            // Example with a max of 6 and only step 6 configured, as disabled: steps 1 to 5 are
            // added as enabled, and the highest is 5. Steps above the max stay in the list but
            // never count.
            if (data.enable && highestStep < step)
            {
                highestStep = step;
            }
        }

        HighestTutorialStep = highestStep;

		tutorialData.Sort((x, y) => x.step.CompareTo(y.step));
	}

    public TutorialData GetDataWithStep(int step)
    {
        return tutorialData.Find(x=> x.step == step);
    }
}
