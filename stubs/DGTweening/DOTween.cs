// Stand-in for the DOTween plug-in: the scripts only name its namespace, so it holds one empty class.
namespace DG.Tweening
{
    public static class DOTween { }
}
