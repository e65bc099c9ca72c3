// Stand-in for DOTween (DG.Tweening): only a using names the namespace, so it holds one placeholder.
namespace DG.Tweening
{
	internal class TweeningPlaceholder
	{
	}
}
