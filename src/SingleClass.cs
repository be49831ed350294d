/*
 * Gives each type T one lazily created shared instance: the first Instance read calls new T(), and
 * later reads return that same object. Dispose does nothing.
 */
using UnityEngine;
using System;
//单例类,这是一个泛型类,泛代表类型的无关性,只是一个抽象 , 不会写在游戏物体上 。
public class SingleClass<T> : IDisposable where T : new()//CS 规定用户必须实例化，才能添加到组件上，但是单例类不需要 。 since没有继承monobehaviour所以没有Awake事件，故而在添加时就会出问题
{
    private static T mInstance;
    public static T Instance
    {
        get
        {
            //如果实例为空，则创建实例化
            if (mInstance == null)
            {
                mInstance = new T();

            }
            return mInstance;
        }
    }
    public virtual void Dispose()
    {

    }
}
