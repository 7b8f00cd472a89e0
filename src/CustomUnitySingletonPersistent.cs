using UnityEngine;

/// <summary>
/// A scene singleton that stands outside the screens, so changing screens keeps it.
/// </summary>
public class CustomUnitySingletonPersistent<T> : CustomUnitySingleton<T> where T : MonoBehaviour
{
}
