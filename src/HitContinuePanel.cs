using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds no behaviour; the empty public constructor adds nothing to the default.
/// </summary>
public class HitContinuePanel : MonoBehaviour {

	public HitContinuePanel(){}
}
