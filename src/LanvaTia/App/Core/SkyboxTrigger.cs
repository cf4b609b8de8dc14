/*
 * Sets the level skybox material through LevelManager whenever any collider enters this object's
 * trigger. No check is made on which collider entered.
 */
using UnityEngine;
using Zenject;

namespace LanvaTia.App.Core
{
    public class SkyboxTrigger : MonoBehaviour
    {
        [Inject]
        private LevelManager m_LevelManager;
        [SerializeField]
        private Material m_Skybox;

        private void OnTriggerEnter(Collider other)
        {
            m_LevelManager.SetSkyBox(m_Skybox);
        }
    }
}
