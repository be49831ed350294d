/*
 * Lazy per-type singleton for MonoBehaviours. Instance() returns the cached instance, or else
 * looks for one in the loaded scenes, or else adds the component to an object named after the
 * type. OnDestroy clears the cache so a later call looks again.
 */
using UnityEngine;

namespace MyFramework
{
    /// <summary>
    /// 泛型单例
    /// 把这个类挂在场景中的物体上，then it works.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {

        protected static T instance;

        protected MonoSingleton() { }

        public static T Instance()  // 保证第一次访问时有正确的实例
        {
            if (instance == null)
            {
                //在场景中找
                instance = FindObjectOfType<T>();
                T[] managers = FindObjectsOfType<T>();
                // With several instances present, it returns the one FindObjectOfType picked and
                // creates nothing.
                if (managers.Length > 1)
                {
                    //场景中有多个时直接返回找到的那个
                    return instance;
                }
                // Only a newly created host is marked DontDestroyOnLoad; an instance found in the
                // scene keeps its scene's lifetime.
                if (instance == null)
                {


                    //找不到就自己新建一个
                    string instanceName = typeof(T).Name;
                    // An existing object named after the type is reused as the host before a new
                    // one is created.
                    GameObject instanceGO = GameObject.Find(instanceName);
                    if (instanceGO == null)
                        instanceGO = new GameObject(instanceName);
                    instance = instanceGO.AddComponent<T>();
                    DontDestroyOnLoad(instanceGO);
                }
            }
            return instance;
        }


        /// <summary>
        /// Subclasses that override this should call the base method so the static cache is
        /// cleared.
        /// </summary>
        protected virtual void OnDestroy()
        {
            instance = null;  //这个是为了保证重新进入场景后的正确创建物体而设定的
        }
    }
}
