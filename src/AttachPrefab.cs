using UnityEngine;
using Zenject;

/// <summary>
/// Places one instance of a prefab under this object; Create() makes it once, Get&lt;T&gt;() reads
/// a component of that instance.
/// </summary>
public class AttachPrefab : MonoBehaviour
{
    public GameObject prefab;

    [Inject]
    private DiContainer _container;

    private GameObject _instance;

    public GameObject Instance { get { return _instance; } }

    public void Create()
    {
        if (_instance == null)
        {
            _instance = _container.InstantiatePrefab(prefab, transform);
        }
    }

    public T Get<T>()
    {
        return _instance.GetComponent<T>();
    }
}
