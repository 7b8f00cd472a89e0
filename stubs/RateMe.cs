// Stand-in for the rate-me plug-in (WelbeVel): the rating prompt is only logged.
namespace WelbeVel.Common
{
    public class Singleton<T> where T : new()
    {
        static T instance;
        public static T Instance { get { return instance == null ? instance = new T() : instance; } }
    }
}

namespace WelbeVel.Rateme
{
    public class RatemeHandler
    {
        public void SecureShowNow() { UnityEngine.Debug.Log("Rate me prompt shown"); }
    }
}
