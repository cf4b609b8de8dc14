/*
 * On Start, passes its material to the injected LevelManager, which assigns it to a
 * UnityEngine.Skybox, not to this class of the same name.
 */
using UnityEngine;
using Zenject;

namespace LanvaTia.App.Core
{
    public class Skybox : MonoBehaviour
    {
        [Inject]
        [SerializeField]
        private LevelManager m_LevelManager;
        [SerializeField]
        private Material m_Material;


        private void Start()
        {
            // Skipped when no manager was injected or assigned.
            if (m_LevelManager != null) m_LevelManager.SetSkyBox(m_Material);
        }
    }
}
