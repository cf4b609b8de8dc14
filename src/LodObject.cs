/*
 * Switches registered Spine skeletons and particle objects between full and reduced detail. Start
 * registers the object with LodManager, which later calls SetLevel. Level 1 reduces the medium
 * set, level 2 reduces both sets, and level 0 restores both.
 */
using UnityEngine;
using Spine.Unity;
using LanvaTia.App.Core.Data;
using Zenject;
using LanvaTia.GameKit.Lod;
public class LodObject : MonoBehaviour
{
	[Inject]
	private GameData _gameData;

	[Inject]
	private LodManager LodManager;

	[SerializeField] private GameObject[] ObjParticleLow;
	[SerializeField] private GameObject[] ObjParticleMedium;
	[SerializeField] private SkeletonAnimation[] ObjSpineLow;
	[SerializeField] private SkeletonAnimation[] ObjSpineMedium;

	void Start () {
		LodManager.RegisterLod(this);
        var data = _gameData.GetGlobalData<ResolutionData>();
	}   

    [ContextMenu("SetLevel")]
	public void SetLevel(int level)
	{
        this.OptimizeMedium(level >= 1);
		this.OptimizeLow(level >= 2);
	}

    /// <summary>
    /// Reducing clears each skeleton's animation state and hides the particles; restoring starts
    /// the animation named "animation" looping on track 0 and shows them again.
    /// </summary>
    private void OptimizeMedium(bool isEnable)
	{
        foreach(var obj in ObjSpineMedium)
		{
			if(isEnable)
                obj.ClearState();
            else
                obj.state.SetAnimation(0, "animation", !isEnable);
        }

        foreach(var obj in ObjParticleMedium)
		{
            obj.SetActive(!isEnable);
		}	
	}

    private void OptimizeLow(bool isEnable)
    {
        foreach (var obj in ObjSpineLow)
        {
            if (isEnable)
                obj.ClearState();
            else
                obj.state.SetAnimation(0, "animation", !isEnable);
        }

        foreach (var obj in ObjParticleLow)
        {
            obj.SetActive(!isEnable);
        }
    }
}
