/*
 * Lazily creates one shared instance of T with its parameterless constructor on first access
 * through either Instance or GetInstance.
 */
namespace Runner {
    public abstract class Singleton<T> where T : class, new ()
    {
        static T instance;

        public static T Instance { get { return GetInstance(); } }

        public static T GetInstance()
        {
            if (instance == null) {
                instance = new T();
            }
            return instance;
        }
    }
}
