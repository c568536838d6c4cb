// Stand-in for the DOTween tweening library: the scripts import its namespace and use nothing from it.
namespace DG.Tweening
{
}
