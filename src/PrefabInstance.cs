using UnityEngine;

/// <summary>
/// Holds one instance of a prefab under itself, made on first use.
/// </summary>
public class PrefabInstance : MonoBehaviour
{
    [SerializeField]
    private GameObject prefab;

    private GameObject instance;

    public T GetInstance<T>() where T : Component
    {
        if (this.instance == null)
        {
            this.instance = UnityEngine.Object.Instantiate(this.prefab, base.transform, false);
        }
        return this.instance.GetComponent<T>();
    }
}
