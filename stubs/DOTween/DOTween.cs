// Stand-in for the DOTween tweening library: nothing of it is called; the namespace only has to exist.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
