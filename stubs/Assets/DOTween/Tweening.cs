// Stand-in for the DG.Tweening namespace (DOTween): the scripts name it in usings but call nothing of it.
namespace DG.Tweening
{
}
