using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no behaviour.
/// </summary>
public class HitContinuePanel : MonoBehaviour {
}
