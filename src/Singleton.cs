/*
 * Creates one shared T through its parameterless constructor on the first Instance read, under a
 * lock so concurrent readers get the same object. DeleteInstance drops the instance, so the next
 * read builds a new one.
 */
using System;

public class Singleton<T> where T : class
{
    private static T mInstance;
    private static object mLock = new object();

    public static T Instance
    {
        get
        {
            lock (mLock)
            {
                if (mInstance == null)
                    mInstance = Activator.CreateInstance<T>();
                return mInstance;
            }
        }
    }

    public void DeleteInstance()
    {
        mInstance = null;
    }
}
