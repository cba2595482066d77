// Stand-in for LeanTweenType (LeanTween plug-in): the eases the game names; notUsed is linear.
public enum LeanTweenType
{
	notUsed, linear, easeOutQuad, easeInOutQuad, easeInCubic, easeInSine, easeInOutSine, easeInCirc, easeOutCirc
}
