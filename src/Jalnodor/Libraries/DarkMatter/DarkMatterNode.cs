using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Jalnodor.Libraries.DarkMatter.Nucleus.Hive;
namespace Jalnodor.Libraries.DarkMatter
{

  [System.Serializable()]
  [CreateAssetMenu(menuName = "Managers/DarkMatter/DarkMatter", fileName = "DarkMatter")]
  public class DarkMatterNode : HiveDrone {

    [System.NonSerialized]
    protected float m_Progress;

    [SerializeField]
    private string m_GameID = string.Empty;

    [SerializeField]
    [Header("Android")]
    private string m_AndroidDevToken = string.Empty;

    [SerializeField]
    private string m_AndroidProdToken = string.Empty;

    [SerializeField]
    [Header("IOS")]
    private string m_IOSDevToken = string.Empty;

    [SerializeField]
    private string m_IOSProdToken = string.Empty;

    public DarkMatterNode()
    {
    }

    public string gameID {
      get {
        return m_GameID;
      } set {
        m_GameID = value;
      }
    }

    /// <summary>
    /// iOS tokens are returned on iOS; Android tokens are returned on every other platform.
    /// </summary>
    public string devToken {
      get {
#if UNITY_IOS
        return m_IOSDevToken;
#else
        return m_AndroidDevToken;
#endif
      }
    }

    public string prodToken {
      get {
#if UNITY_IOS
        return m_IOSProdToken;
#else
        return m_AndroidProdToken;
#endif
      }
    }

    public override void Reset()
    {
      base.Reset();

      DarkMatter.Reset();
      m_Progress = 0;
    }

    public override void PreInitialize()
    {
      DarkMatter.Instance.PreInitialize();
    }

    /// <summary>
    /// Initialization is synchronous, so progress goes from 0 to 1 within a single frame.
    /// </summary>
    public override IEnumerator ProcessNode(bool isRetrying)
    {
      m_Progress = 0;
      DarkMatter.Instance.Initialize(gameID, devToken, prodToken);
      m_Progress = 1;

      yield return null;
    }


    public override float processProgress { get {return m_Progress;} }
  }
}
