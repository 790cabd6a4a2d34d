/*
 * Generic base that keeps the first instance of T to run Awake in a static field. A later
 * duplicate destroys only its own component, not its GameObject, and subclasses that override
 * Awake must call base.Awake.
 */
using UnityEngine;

/// <summary>
/// シーンに1つだけ置くMonoBehaviourの基底
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance = null;
    public static T Instance { get { return instance; } }

    protected virtual void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this);
            return;
        }
        instance = this as T;
    }
}
