/*
 * A button script type that adds nothing to BaseUIButtonScript.
 */
using UnityEngine;

public class FailPanelInterstitial : BaseUIButtonScript
{
}
