// Stand-in for the DOTween tweening library: StartUI names its namespace and uses nothing in it.
namespace DG.Tweening { }
