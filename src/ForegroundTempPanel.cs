/*
 * Generic singleton base in which each subclass T gets its own static instance. When a new panel
 * of a type awakens, it logs, destroys the existing one of that type and takes its place.
 */
using UnityEngine;

/// <summary>
/// 只有一个实例的临时单例Panel：Instance 指向当前打开的那个；再开一个时旧的被摧毁。
/// 子类的 Load() 在没有打开的实例时从 ForegroundUI 的 Prefab 打开它。
/// </summary>
public abstract class ForegroundTempPanel<T> : BaseTempSingletonPanel where T : ForegroundTempPanel<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            return instance;
        }
        private set
        {
            if (instance != null)
            {
                Debug.LogError("more than 1 " + typeof(T).Name + " instance now!");
                Destroy(instance.gameObject);
            }
            instance = value;
        }
    }

    void Awake()
    {
        // The cast holds because T is constrained to the subclass itself.
        Instance = (T)this;
    }
}
